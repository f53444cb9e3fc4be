/*
 * Dialog content adds action and cancel labels and an execution check.
 */
namespace DYMO.Prism.Common.Interfaces
{
    public interface IDialogContent : IWindowContent
    {
        string ActionName { get; }
        string CancelName { get; }
        bool CanExecute();
    }
}
