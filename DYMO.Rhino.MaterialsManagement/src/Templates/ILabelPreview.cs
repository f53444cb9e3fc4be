/*
 * Exposes the Label an item shows as its preview.
 */
using DYMO.DLS.Runtime;
using DYMO.WPFCommon.MVVM;

namespace DYMO.Rhino.MaterialsManagement.Templates
{
    public interface ILabelPreview
    {
        Label PreviewLabel { get; }
    }
}
