#region Using directives

using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using DYMO.Prism.Common.Interfaces;
using DYMO.Prism.Common.Services;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Services.Resources.LocalizationResources;
using DYMO.WPFCommon;
using DYMO.WPFCommon.Windows;

#endregion

namespace DYMO.Rhino.Services
{
    /// <summary>
    ///		Service that exposes methods to display errors and other messages to user. 
    /// </summary>
    [Export(typeof(IRhinoUserInteractionService))]
    public class RhinoUserInteractionService : UserInteractionService, IRhinoUserInteractionService
    {
        #region Variables

        /// <summary>
        ///		Flag that indicates if currently dialog window is open.
        /// </summary>
        private bool _isDialogOpen;

        #endregion

        #region Properties

        /// <summary>
        /// Indicates if lightbox effect should be used when opening windows.
        /// </summary>
        public override bool UseLightboxEffect
        {
            // The dimmed background is only wanted for the first window; a window opened from an
            // already open dialog skips it, since that dialog loses focus anyway.
            get
            {
                // do not apply lightbox effect if another window is opened - previously active window will lose focus
                // when another window is opened 
                return !_isDialogOpen;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Shows the window.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <returns></returns>
        public override bool? ShowWindow(IWindowContent content)
        {
            // The close button is shown by default, at the default lightbox opacity of 0.5.
            return ShowWindow(content, true);
        }

        /// <summary>
        /// Shows the window.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="showCloseButton">The show close button.</param>
        /// <returns></returns>
        public bool? ShowWindow(IWindowContent content, bool showCloseButton)
        {
            // 0.5 is the lightbox opacity used by every overload that takes none.
            return ShowWindow(content, 0.5, showCloseButton);
        }

        /// <summary>
        /// Shows the window.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="top">Top location.</param>
        /// <param name="left">Left location.</param>
        /// <returns></returns>
        public override bool? ShowWindow(IWindowContent content, double top, double left)
        {
            return ShowWindow(content, top, left, true);
        }

        /// <summary>
        /// Shows the window.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="top">Top location.</param>
        /// <param name="left">Left location.</param>
        /// <param name="showCloseButton">The show close button.</param>
        /// <returns></returns>
        public bool? ShowWindow(IWindowContent content, double top, double left, bool showCloseButton)
        {
            // Passes the given top and left, so the window is placed manually instead of centred
            // on the owner.
            return ShowWindow(content, 0.5, top, left, showCloseButton);
        }

        /// <summary>
        /// Shows the window.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="lightboxOpacity">The lightbox opacity.</param>
        /// <returns></returns>
        public override bool? ShowWindow(IWindowContent content, double lightboxOpacity)
        {
            return ShowWindow(content, lightboxOpacity, true);
        }

        /// <summary>
        /// Shows the window.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="lightboxOpacity">The lightbox opacity.</param>
        /// <param name="showCloseButton">The show close button.</param>
        /// <returns></returns>
        public bool? ShowWindow(IWindowContent content, double lightboxOpacity, bool showCloseButton)
        {
            // NaN for top and left means no position was given, and the window is centred on the
            // owner.
            return ShowWindow(content, lightboxOpacity, double.NaN, double.NaN, showCloseButton);
        }

        /// <summary>
        /// Shows the window.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="lightboxOpacity">The lightbox opacity.</param>
        /// <param name="top">Top location.</param>
        /// <param name="left">Left location.</param>
        /// <param name="showCloseButton">The show close button.</param>
        /// <returns></returns>
        public bool? ShowWindow(IWindowContent content, double lightboxOpacity, double top, double left, bool showCloseButton)
        {
            // Stays null if showing the window throws before ShowDialog returns.
            bool? result = null;
            try
            {
                // The background is dimmed before the window is built; the finally block removes
                // it again on every path, including when building the window throws.
                ApplyLightboxEffect();

                // Configure the dialog box
                var dlg = new DYMODialogWindow
                {
                    SizeToContent = SizeToContent.WidthAndHeight,
                    ShowInTaskbar = false,
                    ResizeMode = ResizeMode.NoResize,
                    Owner = Application.Current.MainWindow,
                };

                // A one-way binding makes the title follow later changes to the content's Title,
                // not just the value it has now.
                Binding dialogTitleBinding = new Binding("Title");
                dialogTitleBinding.Mode = BindingMode.OneWay;
                dialogTitleBinding.Source = content;
                dlg.SetBinding(Window.TitleProperty, dialogTitleBinding);

                // A fixed-size dialog shows its close button only when CancelName holds text, so
                // any non-empty text is enough here.
                if (showCloseButton)
                {
                    // set some dummy text to show close button for fixed size dialog
                    dlg.CancelName = "Dummy text to show close button";
                }

                // Configure the dialog box
                dlg.Content = content;                
                // Shares the owner's resources so styles and templates resolve inside the dialog
                // the same way as in the main window. Owner must be set first, or this
                // dereferences null.
                dlg.Resources = dlg.Owner.Resources;
                dlg.ShowActionButtons = false;
                dlg.LearnMoreLink = content.LearnMoreLink;
                // position on the top, left given coordinates
                if (!top.Equals(double.NaN) && !left.Equals(double.NaN))
                {
                    // Manual start location is needed, or WPF ignores the Top and Left values set
                    // below.
                    dlg.WindowStartupLocation = WindowStartupLocation.Manual;
                    // The given coordinates are passed through GetDpiSafeLocation before use; note
                    // the argument order is left, then top.
                    Point loc = GetDpiSafeLocation(left, top);
                    dlg.Top = loc.Y;
                    dlg.Left = loc.X;
                }
                else
                {
                    dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                }
                // Set just before the modal loop, so any window opened while this one is up sees
                // UseLightboxEffect as false.
                _isDialogOpen = true;
                // ShowDialog blocks until the window closes and returns true, false or null from
                // its DialogResult.
                result = dlg.ShowDialog();
            }
            finally
            {
                // Reset in finally so the flag never stays set after an exception, which would
                // stop the lightbox for every later window.
                _isDialogOpen = false;
                RemoveLightboxEffect();
            }
            return result;
        }

        /// <summary>
        /// Shows the dialog window.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <returns></returns>
        public override bool? ShowDialogWindow(IDialogContent content)
        {
            // Defaults to lightbox opacity 0.5, centred on the owner, with action buttons shown.
            return ShowDialogWindow(content, 0.5);
        }

        /// <summary>
        /// Shows the dialog window.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="top">Top location.</param>
        /// <param name="left">Left location.</param>
        /// <returns></returns>
        public override bool? ShowDialogWindow(IDialogContent content, double top, double left)
        {
            return ShowDialogWindow(content, 0.5, top, left, true);
        }

        /// <summary>
        /// Shows the dialog window.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="lightboxOpacity">The lightbox opacity.</param>
        /// <returns></returns>
        public override bool? ShowDialogWindow(IDialogContent content, double lightboxOpacity)
        {
            // Dialog buttons are shown by default; NaN for top and left centres the dialog on the
            // owner.
            return ShowDialogWindow(content, lightboxOpacity, double.NaN, double.NaN, true);
        }

        /// <summary>
        /// Displays the window.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="top">Top location.</param>
        /// <param name="left">Left location.</param>
        /// <param name="showDialogButtons">if set to <c>true</c> show dialog buttons.</param>
        /// <returns></returns>
        public bool? ShowDialogWindow(IDialogContent content, double top, double left, bool showDialogButtons)
        {
            return ShowDialogWindow(content, 0.5, top, left, showDialogButtons);
        }

        /// <summary>
        /// Displays the window.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="top">Top location.</param>
        /// <param name="left">Left location.</param>
        /// <param name="showDialogButtons">if set to <c>true</c> show dialog buttons.</param>
        /// <param name="closeCommand">The close command.</param>
        /// <returns></returns>
        public bool? ShowDialogWindow(IDialogContent content, double top, double left, bool showDialogButtons, ICommand closeCommand)
        {
           // Uses the default lightbox opacity of 0.5 and passes the close command through.
           return ShowDialogWindow(content, 0.5, top, left, showDialogButtons, closeCommand);
        }

        /// <summary>
        /// Shows the dialog window.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="showDialogButtons">if set to <c>true</c> show dialog buttons.</param>
        /// <returns></returns>
        public bool? ShowDialogWindow(IDialogContent content, bool showDialogButtons)
        {
            // NaN for top and left means the dialog is centred on the owner.
            return ShowDialogWindow(content, 0.5, double.NaN, double.NaN, showDialogButtons);
        }

        /// <summary>
        /// Shows the dialog window.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="showDialogButtons">if set to <c>true</c> show dialog buttons.</param>
        /// <param name="closeCommand">The close command.</param>
        /// <returns></returns>
        public bool? ShowDialogWindow(IDialogContent content, bool showDialogButtons, ICommand closeCommand)
        {
            return ShowDialogWindow(content, 0.5, double.NaN, double.NaN, showDialogButtons, closeCommand);
        }

        /// <summary>
        /// Displays the window.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="lightboxOpacity">The lightbox opacity.</param>
        /// <param name="top">Top location.</param>
        /// <param name="left">Left location.</param>
        /// <param name="showDialogButtons">if set to <c>true</c> show dialog buttons.</param>
        /// <param name="closeCommand">The close command.</param>
        /// <returns></returns>
        public bool? ShowDialogWindow(IDialogContent content, double lightboxOpacity, double top, double left, bool showDialogButtons, ICommand closeCommand = null)
        {
            // Stays null if the dialog cannot be shown.
            bool? result = null;
            try
            {
                // Dimmed before the dialog is built; the finally block always removes it.
                ApplyLightboxEffect();

                // Configure the dialog box
                var dlg = new DYMODialogWindow
                {
                    SizeToContent = SizeToContent.WidthAndHeight,
                    ShowInTaskbar = false,
                    ResizeMode = ResizeMode.NoResize,
                    Owner = Application.Current.MainWindow,
                };

                // Only replaces the window's own close command when one is given, so null leaves
                // the default behaviour.
                if (closeCommand != null)
                {
                    dlg.CloseCommand = closeCommand;
                }

                Binding dialogTitleBinding = new Binding("Title");
                dialogTitleBinding.Mode = BindingMode.OneWay;
                dialogTitleBinding.Source = content;
                dlg.SetBinding(Window.TitleProperty, dialogTitleBinding);

                // Button captions are bound one-way, so the content can rename its buttons while
                // the dialog is open.
                Binding dialogActionNameBinding = new Binding("ActionName");
                dialogActionNameBinding.Mode = BindingMode.OneWay;
                dialogActionNameBinding.Source = content;
                dlg.SetBinding(DYMODialogWindow.ActionNameProperty, dialogActionNameBinding);

                Binding dialogCancelNameBinding = new Binding("CancelName");
                dialogCancelNameBinding.Mode = BindingMode.OneWay;
                dialogCancelNameBinding.Source = content;
                dlg.SetBinding(DYMODialogWindow.CancelNameProperty, dialogCancelNameBinding);

                // Configure the dialog box
                dlg.Content = content;
                // The window asks the content whether its action can run, so the action button
                // follows the content's state.
                dlg.CanExecuteFunc = content.CanExecute;
                // Owner must already be set here, or this line throws.
                dlg.Resources = dlg.Owner.Resources;
                dlg.ShowActionButtons = showDialogButtons;
                dlg.LearnMoreLink = content.LearnMoreLink;

                // Only content that implements IDialogContentEx gets a command it can use to close
                // its own dialog.
                var dialogContent = content as IDialogContentEx;
                if (dialogContent != null)
                {
                    dialogContent.CloseDialogCommand = dlg.ExternalCloseCommand;
                }

                // position on the top, left given coordinates
                if (!top.Equals(double.NaN) && !left.Equals(double.NaN))
                {
                    // Manual start location is needed for the Top and Left values to take effect.
                    dlg.WindowStartupLocation = WindowStartupLocation.Manual;
                    Point loc = GetDpiSafeLocation(left, top);
                    dlg.Top = loc.Y;
                    dlg.Left = loc.X;
                }
                else
                {
                    dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                }

                // Set just before the modal loop so nested windows skip the lightbox.
                _isDialogOpen = true;
                result = dlg.ShowDialog();                
            }
            finally
            {
                // Cleared in finally so a failed dialog never blocks the lightbox for later
                // windows.
                _isDialogOpen = false;
                RemoveLightboxEffect();
            }
            return result;
        }

        /// <summary>
        /// Show specified window as a dialog window.
        /// </summary>
        /// <param name="window">Window to display as a dialog.</param>
        /// <returns></returns>
        public new bool? ShowWindow(Window window)
        {
            // Starts as true, so this overload returns true, not null, if ShowDialog throws before
            // assigning.
            bool? result = true;
            try
            {
                ApplyLightboxEffect();
                // The flag is set after the lightbox is applied, so this window itself still gets
                // the dimmed background.
                _isDialogOpen = true;
                result = window.ShowDialog();
            }
            finally
            {
                _isDialogOpen = false;
                RemoveLightboxEffect();
            }
            return result;
        }

        /// <summary>
        /// Display sepcified exception details.
        /// </summary>
        /// <param name="ex">Exception to display.</param>
        public void ShowExceptionMessage(Exception ex)
        {
            // Width is fixed at 750 and height only has a minimum, so long stack traces grow the
            // window downward.
            var dlg = new DYMOExceptionWindow
                      {
                          Width = 750d,
                          MinHeight = 400d
                      };
            try
            {
                // The owner is whichever window is active, not always the main window; it is null
                // when no window of this application is active.
                dlg.Owner = Application.Current.Windows.Cast<Window>().FirstOrDefault(p => p.IsActive);
                dlg.Title = MiscLoc.ErrorMessage;
                // The exception's short message is the heading, and ToString gives the full type,
                // message and stack trace as the details.
                dlg.ExceptionTitle = ex.Message;
                dlg.ExceptionMessage = ex.ToString();
                // No lightbox is applied here, but the flag still stops nested windows from
                // dimming the background.
                _isDialogOpen = true;
                dlg.ShowDialog();
            }
            finally
            {
                _isDialogOpen = false;                
            }          
        }

        #endregion

        #region UserInteractionService Methods

        public override MessageBoxResult ShowErrorMessage(string msg, string caption, MessageBoxButton button)
        {
            // Each message kind maps to a DYMODialogType that picks the icon and style of the
            // shared message dialog.
            return ShowDialogMessage(DYMODialogType.Error, button, msg, caption);
        }

        public override MessageBoxResult ShowErrorInfoMessage(string msg, string caption, MessageBoxButton button)
        {
            return ShowDialogMessage(DYMODialogType.ErrorInfo, button, msg, caption);
        }

        public override MessageBoxResult ShowInfoMessage(string msg, string caption, MessageBoxButton button)
        {
            return ShowDialogMessage(DYMODialogType.Info, button, msg, caption);
        }

        public override MessageBoxResult ShowQuestionMessage(string msg, string caption, MessageBoxButton button)
        {
            return ShowDialogMessage(DYMODialogType.Question, button, msg, caption);
        }

        public override MessageBoxResult ShowWarnMessage(string msg, string caption, MessageBoxButton button)
        {
            return ShowDialogMessage(DYMODialogType.Warning, button, msg, caption);
        }

        /// <summary>
        /// Displays the message window.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="button">The button.</param>
        /// <param name="message">The message.</param>
        /// <param name="caption">The caption.</param>
        /// <returns></returns>
        private MessageBoxResult ShowDialogMessage(DYMODialogType type, MessageBoxButton button, string message, string caption)
        {
            // create message content control
            var dialogMsgContent = new DYMODialogControl(type, button, message);
            // The result is read from the content control after the window closes, so the control
            // is created outside the try.
            try
            {
                ApplyLightboxEffect();                
                // Configure the message window
                var dlg = new DYMODialogWindow
                {
                    SizeToContent = SizeToContent.WidthAndHeight,
                    Content = dialogMsgContent,
                    Title = caption
                };

                // Set before ShowDialog so windows opened from this message box skip the lightbox.
                _isDialogOpen = true;
                // Owned by the active window, so a message raised from a dialog centres on that
                // dialog rather than the main window.
                dlg.Owner = Application.Current.Windows.Cast<Window>().FirstOrDefault(p => p.IsActive);
                // window is displayed in the center of parent window
                dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // The window's own action buttons are hidden because DYMODialogControl draws the
                // buttons for the requested MessageBoxButton.
                dlg.ShowActionButtons = false;
                dlg.ShowInTaskbar = false;
                dlg.ShowDialog();
            }
            finally
            {
                _isDialogOpen = false;
                RemoveLightboxEffect();
            }
            // If the window is closed without pressing a button, this returns whatever default
            // Result the control holds.
            return dialogMsgContent.Result;
        }

        #endregion
    }
}
