using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Interfaces.Services;
using Microsoft.Practices.ServiceLocation;

namespace DYMO.Rhino.Common.HelperClasses
{
    /// <summary>
    /// Label operations that the editor models and view-models share: the current label's
    /// orientation and outline, and what the current cassette lets the user change.
    /// </summary>
    public class LabelHelper
    {
        private ILabelService LabelService
        {
            get { return ServiceLocator.Current.GetInstance<ILabelService>(); }
        }

        private IConsumable CurrentSKU
        {
            get { return ServiceLocator.Current.GetInstance<ISKUService>().CurrentSKU; }
        }

        /// <summary>
        /// The orientation of the current label; setting it turns the label.
        /// </summary>
        public PaperOrientation Orientation
        {
            get { return LabelService.CurrentLabel?.PaperOrientation ?? PaperOrientation.Portrait; }
            set
            {
                if (LabelService.CurrentLabel != null)
                {
                    LabelService.CurrentLabel.PaperOrientation = value;
                }
            }
        }

        /// <summary>
        /// Whether the current label is drawn with its outline.
        /// </summary>
        public bool OutlineLabel
        {
            get { return LabelService.CurrentLabel?.IsOutlined ?? false; }
            set
            {
                if (LabelService.CurrentLabel != null)
                {
                    LabelService.CurrentLabel.IsOutlined = value;
                }
            }
        }

        /// <summary>
        /// Only labels on continuous tape have a length the user can change; die-cut labels have
        /// the length of the die-cut.
        /// </summary>
        public bool CanChangeLength
        {
            get { return CurrentSKU != null && !CurrentSKU.IsDieCut; }
        }

        /// <summary>
        /// Leader and trailer, and so a symmetric label, exist only on continuous tape.
        /// </summary>
        public bool CanHaveSymmetericLabel
        {
            get { return CanChangeLength; }
        }
    }
}
