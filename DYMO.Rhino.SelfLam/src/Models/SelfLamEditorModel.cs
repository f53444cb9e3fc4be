/*
 * Binds the shared cable-aware editor model to the single-label SelfLamEditorState.
 */
namespace DYMO.Rhino.SelfLam.Models
{
    public class SelfLamEditorModel : BaseSelfLamEditorModel<SelfLamEditorState>
    {

    }
}
