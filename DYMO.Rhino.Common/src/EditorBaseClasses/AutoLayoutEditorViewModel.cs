using DYMO.Rhino.Common.Interfaces;

namespace DYMO.Rhino.Common.EditorBaseClasses
{
    /// <summary>
    /// View model of the editors whose label the factory lays out from the editor state. The view
    /// binds the shared text format and layout settings to EditorState, which announces its own
    /// changes; subclasses create the model in Initialize.
    /// </summary>
    public class AutoLayoutEditorViewModel<T, U>
        : BaseLabelEditorViewModel<T, U>, ILabelEditor
        where T : AutoLayoutEditorState, new()
        where U : AutoLayoutEditorModel<T>, new()
    {
        /// <summary>
        /// Runs before or after the subclass creates the model, so it must not need one.
        /// </summary>
        public virtual void Initialize()
        {
        }
    }
}
