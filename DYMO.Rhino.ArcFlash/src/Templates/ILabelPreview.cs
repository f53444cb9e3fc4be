using DYMO.DLS.Runtime;

namespace DYMO.Rhino.ArcFlash.Templates
{
    /// <summary>
    /// An entry of the creator window's preview list: the label built for one cassette.
    /// </summary>
    public interface ILabelPreview
    {
        Label PreviewLabel { get; }
    }
}
