namespace DYMO.Rhino.Common.Interfaces.Services
{
    /// <summary>
    /// Undo and redo of the editor's changes.
    /// </summary>
    public interface IUndoService
    {
        bool IsEnabled { get; set; }

        bool UnDoAvailable { get; }

        bool ReDoAvailable { get; }

        void UnDo();

        void ReDo();

        /// <summary>
        /// Makes the current state the base that undo goes back to.
        /// </summary>
        void SetBase();
    }
}
