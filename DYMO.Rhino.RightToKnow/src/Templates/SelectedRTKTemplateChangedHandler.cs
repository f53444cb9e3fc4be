/*
 * Handler type for a newly selected RTK template.
 */
namespace DYMO.Rhino.RightToKnow.Templates
{
    public delegate void SelectedRTKTemplateChangedHandler(RTKTemplate newTemplate);
}
