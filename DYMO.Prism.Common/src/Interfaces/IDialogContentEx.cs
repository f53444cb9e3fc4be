/*
 * Extends dialog content with a settable command for closing the dialog.
 */
using System.Windows.Input;

namespace DYMO.Prism.Common.Interfaces
{
    public interface IDialogContentEx : IDialogContent
    {
        ICommand CloseDialogCommand { get; set; }
    }
}
