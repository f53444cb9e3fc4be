/*
 * Holds the current editor state and replaces it as a whole. The ignoreCompare overload lets a
 * caller skip comparing the new state with the current one.
 */
using DYMO.Rhino.Common.EditorBaseClasses;

namespace DYMO.Rhino.Common.Interfaces.Services
{
    public interface IEditorStateService
    {
        #region Public Properties

        EditorState CurrentEditorState { get; set; }

        #endregion Public Properties

        #region Public Methods

        void ReplaceEditorState(EditorState newState);
        void ReplaceEditorState(EditorState newState, bool ignoreCompare);

        /// <summary>
        /// Pair this with EndBulkChange, using the same suppressEvents value.
        /// </summary>
        void BeginBulkChange(bool suppressEvents);

        void EndBulkChange(bool suppressEvents);

        #endregion Public Methods
    }
}
