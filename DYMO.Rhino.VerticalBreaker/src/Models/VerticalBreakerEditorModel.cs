/*
 * Binds the shared breaker editor model to the vertical breaker editor state.
 */
using DYMO.Rhino.Common.EditorBaseClasses;

namespace DYMO.Rhino.VerticalBreaker.Models
{
    public class VerticalBreakerEditorModel : BaseBreakerEditorModel<VerticalBreakerEditorState>
    {
    }
}
