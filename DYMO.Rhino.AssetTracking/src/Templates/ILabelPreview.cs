using DYMO.DLS.Runtime;

namespace DYMO.Rhino.AssetTracking.Templates
{
    /// <summary>
    /// An entry of the creator window's preview list: the label built for one tape width or
    /// die-cut cassette.
    /// </summary>
    public interface ILabelPreview
    {
        Label PreviewLabel { get; }
    }
}
