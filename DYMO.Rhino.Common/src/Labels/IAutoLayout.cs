using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.EditorBaseClasses;

namespace DYMO.Rhino.Common.Labels
{
    /// <summary>
    /// A factory that can build a label for any auto-layout state and cassette, not only for the
    /// current ones (previews of job files and data rows).
    /// </summary>
    public interface IAutoLayout
    {
        Label GenerateLabel(AutoLayoutEditorState state, IDZConsumable sku);

        /// <summary>
        /// Lets the factory adjust a preview label once its data has been mapped.
        /// </summary>
        void UpdateLabelAfterMapDataForPreview(Label label, AutoLayoutEditorState state, IDZConsumable sku);
    }
}
