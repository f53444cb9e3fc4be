using DYMO.DLS.Runtime;
using DYMO.WPFCommon.MVVM;

namespace DYMO.Rhino.RightToKnow.Templates
{
    public class DieCutWrapper : BasePropertyNotify, ILabelPreview
    {
        private bool _isSelected;
        private Label _previewLabel;

        public IDZConsumable Consumable { get; }

        public bool IsSelected {
            get { return _isSelected; }
            set {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public DieCutWrapper(IDZConsumable consumable) {
            Consumable = consumable;
        }

        public Label PreviewLabel {
            get {
                return _previewLabel;
            }
            set {
                this._previewLabel = value;
                this.OnPropertyChanged(nameof(PreviewLabel));
            }
        }

        /// <summary>
        /// Display name from the consumable SKU; any SKU not listed, including a null one, falls
        /// back to Notice.
        /// </summary>
        public override string ToString()
        {
            switch(Consumable.SKU)
            {
                case "1868714":
                    return "Caution (Yellow)";
                case "1868713":
                    return "Warning (Orange)";
                case "1868716":
                    return "Danger (Red)";
                default:
                    return "Notice (Blue)";
            }
        }
    }
}
