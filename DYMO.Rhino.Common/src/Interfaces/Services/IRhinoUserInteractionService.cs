/*
 * Extends the base user interaction service with overloads that show window or dialog content.
 * Content can be placed at a top and left position, shown over a lightbox of a given opacity, and
 * given a close button, dialog buttons or a close command. Results are nullable booleans, as WPF
 * dialog results are.
 */
using System;
using System.Windows;
using System.Windows.Input;

using DYMO.Prism.Common.Interfaces;

namespace DYMO.Rhino.Common.Interfaces.Services
{
    public interface IRhinoUserInteractionService : IUserInteractionService
    {
        #region Public Methods

        Nullable< Boolean > ShowWindow( IWindowContent content, Boolean showCloseButton);
        Nullable< Boolean > ShowWindow(IWindowContent content, double top, double left, bool showCloseButton);
        Nullable<Boolean> ShowWindow(IWindowContent content, double lightboxOpacity, bool showCloseButton);
        Nullable<Boolean> ShowWindow(IWindowContent content, double lightboxOpacity, double top, double left, bool showCloseButton);
        /// <summary>
        /// The dialog overloads take IDialogContent and can add dialog buttons; the ones with
        /// closeCommand also run that command on close.
        /// </summary>
        Nullable< Boolean > ShowDialogWindow(IDialogContent content, double top, double left,  Boolean showDialogButtons);
        Nullable<Boolean> ShowDialogWindow(IDialogContent content, double top, double left, Boolean showDialogButtons, ICommand closeCommand);

        Nullable< Boolean > ShowDialogWindow( IDialogContent content, Boolean showDialogButtons);
        Nullable<Boolean> ShowDialogWindow(IDialogContent content, Boolean showDialogButtons, ICommand closeCommand);

        /// <summary>
        /// Shows an existing WPF Window instead of content.
        /// </summary>
        Nullable<Boolean> ShowWindow(Window window);
        /// <summary>
        /// Shows the user a message for the given exception.
        /// </summary>
        void ShowExceptionMessage(Exception ex);
        
        #endregion Public Methods
    }
}
