/*
 * Declares the layout identifiers and the flow directions that the pipe-marking configurations
 * switch on.
 */
namespace DYMO.Rhino.PipeMarking
{
    /// <summary>
    /// Each layout's display text comes from the PipMarkingLoc resources under the key given in its
    /// attribute. Other01 and Other02 are the values returned by the matching configurations' Type
    /// properties.
    /// </summary>
    public enum EPipeConfiguration
    {
        [DYMO.Common.LocalizedDescriptionAttribute(typeof(DYMO.Rhino.PipeMarking.Resources.LocalizationResources.PipMarkingLoc), "ASME_01")]
        ASME01,
        [DYMO.Common.LocalizedDescriptionAttribute(typeof(DYMO.Rhino.PipeMarking.Resources.LocalizationResources.PipMarkingLoc), "ASME_02")]
        ASME02,
        [DYMO.Common.LocalizedDescriptionAttribute(typeof(DYMO.Rhino.PipeMarking.Resources.LocalizationResources.PipMarkingLoc), "ASME_03")]
        ASME03,
        [DYMO.Common.LocalizedDescriptionAttribute(typeof(DYMO.Rhino.PipeMarking.Resources.LocalizationResources.PipMarkingLoc), "ASME_04")]
        ASME04,
        [DYMO.Common.LocalizedDescriptionAttribute(typeof(DYMO.Rhino.PipeMarking.Resources.LocalizationResources.PipMarkingLoc), "Other_01")]
        Other01,
        [DYMO.Common.LocalizedDescriptionAttribute(typeof(DYMO.Rhino.PipeMarking.Resources.LocalizationResources.PipMarkingLoc), "Other_02")]
        Other02
    }

    /// <summary>
    /// In the shown layouts, Left puts the arrow before the text, Right puts it after, and Both
    /// puts one on each side.
    /// </summary>
    public enum EFlowDirection
    {
        Left,
        Right,
        Both
    }
}
