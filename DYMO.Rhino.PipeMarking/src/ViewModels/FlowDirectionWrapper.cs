/*
 * Pairs a flow direction with an image path and a visibility flag for list display, with the
 * localized name looked up from the enum on each read; only IsVisible raises a change
 * notification.
 */
using DYMO.Common;
using DYMO.WPFCommon.MVVM;

namespace DYMO.Rhino.PipeMarking.ViewModels
{
    /// <summary>
    /// Flow direction wrapper.
    /// </summary>
    /// <seealso cref="DYMO.WPFCommon.MVVM.BasePropertyNotify" />
    public class FlowDirectionWrapper : BasePropertyNotify
    {
        private bool _isVisible;

        public string DisplayName => Tools.GetLocalizedDescription(FlowDirection);

        public EFlowDirection FlowDirection { get; set; }

        public string ImageSource { get; set; }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }
    }
}
