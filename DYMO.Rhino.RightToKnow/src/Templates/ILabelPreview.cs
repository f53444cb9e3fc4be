/*
 * Exposes the label that a preview entry shows.
 */
using DYMO.DLS.Runtime;

namespace DYMO.Rhino.RightToKnow.Templates
{
    public interface ILabelPreview
    {
        Label PreviewLabel { get; }
    }
}
