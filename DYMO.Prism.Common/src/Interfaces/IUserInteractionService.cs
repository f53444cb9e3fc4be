/*
 * Declares the user interaction service: message boxes of several kinds, file and folder pickers,
 * window and dialog display, popups anchored to a target element, and a lightbox effect. The
 * pickers return a bool and hand back the chosen path or paths through an out parameter. Window
 * and dialog calls return a nullable bool, the same type WPF's Window.ShowDialog returns.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using DYMO.CrossPlatform.Common.Interfaces;

namespace DYMO.Prism.Common.Interfaces
{
    public interface IUserInteractionService : IDYMOService
    {
        bool UseLightboxEffect { get; }
        MessageBoxResult ShowErrorMessage(string msg, string caption, MessageBoxButton button);
        MessageBoxResult ShowInfoMessage(string msg, string caption, MessageBoxButton button);
        MessageBoxResult ShowWarnMessage(string msg, string caption, MessageBoxButton button);
        MessageBoxResult ShowQuestionMessage(string msg, string caption, MessageBoxButton button);
        MessageBoxResult ShowErrorInfoMessage(string msg, string caption, MessageBoxButton button);
        MessageBoxResult ShowMessage(string msg, string caption, MessageBoxButton button);
        /// <summary>
        /// This overload returns an array of paths and takes an IsMultiSelect switch, while the
        /// next overload returns a single path string.
        /// </summary>
        bool OpenFileDialog(string defaultName, string defaultExt, string filter, string initialDir, out string[] fileFullPath, bool IsMultiSelect);
        bool OpenFileDialog(string defaultName, string defaultExt, string filter, string initialDir, out string fileFullPath);
        bool SaveFileDialog(string defaultName, string defaultExt, string filter, string initialDir, string title, out string fileFullPath);
        bool OpenDirectoryDialog(string initialDir, out string dirFullPath);
        /// <summary>
        /// Window overloads take the content alone, with a lightbox opacity, or with an explicit
        /// top and left position.
        /// </summary>
        bool? ShowWindow(IWindowContent content);
        bool? ShowWindow(IWindowContent content, double lightboxOpacity);
        bool? ShowWindow(IWindowContent content, double top, double left);
        /// <summary>
        /// Dialog overloads accept either IDialogContent, which adds action and cancel names and
        /// CanExecute, or a ready-made Window.
        /// </summary>
        bool? ShowDialogWindow(IDialogContent content);
        bool? ShowDialogWindow(IDialogContent content, double lightboxOpacity);
        bool? ShowDialogWindow(Window window);
        bool? ShowDialogWindow(Window window, double lightboxOpacity);
        bool? ShowDialogWindow(IDialogContent content, double top, double left);
        /// <summary>
        /// Each overload returns the Popup it shows, so the caller keeps a reference to it. Size
        /// and shadow are optional extras.
        /// </summary>
        Popup ShowPopup(UIElement placementTarget, PlacementMode placement, object content);
        Popup ShowPopup(UIElement placementTarget, PlacementMode placement, object content, bool useShadow);
        Popup ShowPopup(UIElement placementTarget, PlacementMode placement, object content, int width, int height);
        Popup ShowPopup(UIElement placementTarget, PlacementMode placement, object content, int width, int height, bool useShadow);
        /// <summary>
        /// Applying and removing the lightbox are separate calls. One removal overload takes a
        /// specific Window.
        /// </summary>
        void ApplyLightboxEffect();
        void RemoveLightboxEffect();
        void RemoveLightboxEffect(Window WinObj);
    }
}
