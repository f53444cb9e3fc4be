/*
 * Wraps a die cut cassette consumable with a checkbox state and a preview label, raising change
 * notifications for both. ToString gives the display name by matching the consumable's SKU, and
 * any SKU not listed falls back to "Notice (Blue)".
 */
using DYMO.DLS.Runtime;
using DYMO.WPFCommon.MVVM;

namespace DYMO.Rhino.ArcFlash.Templates
{
    public class DieCutWrapper : BasePropertyNotify, ILabelPreview
    {
        private bool _isSelected;
        private Label _previewLabel;

        public IDZConsumable Consumable { get; private set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public DieCutWrapper(IDZConsumable consumable)
        {
            Consumable = consumable;
        }

        public Label PreviewLabel
        {
            get { return _previewLabel; }
            set
            {
                _previewLabel = value;
                OnPropertyChanged("PreviewLabel");
            }
        }

        public override string ToString()
        {
            switch (Consumable.SKU)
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
