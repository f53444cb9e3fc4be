/*
 * Pairs a name with a selection flag for binding. Setting IsSelected always raises a change
 * notification, even for an unchanged value, while Name raises none.
 */
using DYMO.WPFCommon.MVVM;

namespace DYMO.Rhino.MaterialsManagement.Templates
{
    public class LabelObjectWrapper : BasePropertyNotify
    {
        private bool _isSelected;
        public bool IsSelected 
        {
            get
            {
                return _isSelected; 
            }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
	
        public string Name { get; set; }
        

        public LabelObjectWrapper(string name)
        {
            Name = name;
        }
    }
}
