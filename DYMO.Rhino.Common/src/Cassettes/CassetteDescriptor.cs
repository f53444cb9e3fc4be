/*
 * Wraps a cassette for a pick list. The name shown is read from the cassette on each get, and the
 * selection raises PropertyChanged on every later set.
 */
using DYMO.DLS.Runtime;
using DYMO.WPFCommon.MVVM;

namespace DYMO.Rhino.Common.Cassettes
{
    /// <summary>
    /// A cassette as an item of a list the user picks from.
    /// </summary>
    public class CassetteDescriptor : BasePropertyNotify
    {
        private bool _isSelected;

        public CassetteDescriptor(IDZConsumable cassette, bool isSelected)
        {
            Cassette = cassette;
            // The field is set directly, so the initial selection raises no PropertyChanged.
            _isSelected = isSelected;
        }

        public IDZConsumable Cassette { get; private set; }

        public string DisplayName
        {
            get { return Cassette.DisplayName; }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
    }
}
