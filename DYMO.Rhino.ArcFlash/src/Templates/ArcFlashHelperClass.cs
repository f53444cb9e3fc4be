/*
 * Binds the shared template style helper to the arc flash template type.
 */
using DYMO.Rhino.Common.HelperClasses;
using DYMO.Rhino.Common.Templates;

namespace DYMO.Rhino.ArcFlash.Templates
{
    public class ArcFlashHelperClass : TemplateStyleHelper<ArcFlashTemplate> { }
}
