using DYMO.WPFCommon.MVVM;

namespace DYMO.Rhino.AssetTracking.Templates
{
    /// <summary>
    /// A label object's name and whether it is fixed; the fixed names are saved to the template's
    /// FixedObjectNames.
    /// </summary>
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
