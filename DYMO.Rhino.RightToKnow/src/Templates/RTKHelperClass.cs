/*
 * Concrete subclass of the template style helper, fixed to RTKTemplate items.
 */
using DYMO.Rhino.Common.HelperClasses;

namespace DYMO.Rhino.RightToKnow.Templates
{
    public class RTKHelperClass : TemplateStyleHelper<RTKTemplate>
    {
        public RTKHelperClass() {

        }
    }
}
