/*
 * A checkbox row for one label object. Only IsSelected raises change notifications, and Name is
 * plain.
 */
using DYMO.WPFCommon.MVVM;

namespace DYMO.Rhino.ArcFlash.Templates
{
    public class LabelObjectWrapper : BasePropertyNotify
    {
        private bool _isSelected;

        public bool IsSelected
        {
            get { return _isSelected; }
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
