/*
 * Wraps a consumable so it can be bound in a list, with a selection flag and a preview label.
 * Setting either property raises a change notification even when the value is unchanged. ToString
 * shows the consumable's internal paper name, so a list with no item template displays that name.
 */
using DYMO.DLS.Runtime;
using DYMO.WPFCommon.MVVM;

namespace DYMO.Rhino.MaterialsManagement.Templates
{
    public class DieCutWrapper : BasePropertyNotify, ILabelPreview
    {

        private bool _isSelected;
        private Label _previewLabel;

        public IDZConsumable Consumable { get; }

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
            // Throws if InternalPaperInfo is null.
            return Consumable.InternalPaperInfo.Name;
        }


    }
}
