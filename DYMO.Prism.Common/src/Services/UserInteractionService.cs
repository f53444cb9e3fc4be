/*
 * Provides the application's modal UI: icon-typed message boxes, file and folder pickers, dialogs
 * built around supplied content, and popups that close when the user clicks outside them. Most
 * modal calls wrap the blocking Show or ShowDialog between ApplyLightboxEffect and
 * RemoveLightboxEffect, which fade a dimming element on the active window in and out. The shared
 * _lightboxEffectApplied flag blocks a second fade-in until the fade-out animation completes.
 * Owners are usually the currently active window, found by scanning Application.Current.Windows.
 * UseLightboxEffect returns false here, so dimming only happens in a subclass that overrides it.
 */
using System;
using System.Windows.Controls.Primitives;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using MessageBox = Xceed.Wpf.Toolkit.MessageBox;

using DYMO.Prism.Common.Interfaces;
using DYMO.CrossPlatform.Common.ServiceLocator;
using System.Diagnostics;
using Microsoft.Win32;
using DYMO.CrossPlatform.Common.Interfaces;


namespace DYMO.Prism.Common.Services
{
    [DYMOServiceExport(typeof(IUserInteractionService))]
    public class UserInteractionService : IUserInteractionService
    {
        /// <summary>
        /// The animation length is in 100-nanosecond ticks: 1,500,000 ticks is 0.15 seconds, used
        /// for both fade-in and fade-out.
        /// </summary>
        private const long ANIMATION_TICKS = 1500000;
        private const string MAIN_WINDOW_NAME = "MainApplicationWindow";

        protected const double DEFAULT_LIGHTBOX_OPACITY = 0.5;
        /// <summary>
        /// Holds the last opacity passed to ApplyLightboxEffect; the fade-in animates to this
        /// value.
        /// </summary>
        private double _lightboxOpacity = DEFAULT_LIGHTBOX_OPACITY;
        /// <summary>
        /// Set to true by a successful fade-in and reset only when a fade-out animation completes.
        /// It stops repeated fade-ins and lets Remove act only after something was applied.
        /// </summary>
        private bool _lightboxEffectApplied = false;

        /// <summary>
        /// Gates all lightbox work. Returning false means ApplyLightboxEffect only validates and
        /// records the opacity, and both RemoveLightboxEffect overloads do nothing.
        /// </summary>
        public virtual bool UseLightboxEffect
        {
            get
            {
                return false;
            }
        }

        #region IUserInteractionService Members

        /// <summary>
        /// Shows an error message.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <param name="caption">The caption.</param>
        /// <returns></returns>
        public virtual MessageBoxResult ShowErrorMessage(string msg, string caption, MessageBoxButton button)
        {
            // The lightbox goes on before the box opens and comes off after Show returns, because
            // Show blocks until the user closes the box.
            ApplyLightboxEffect();
            // The owner is the first window reporting IsActive. If none is active, null is passed
            // and the box has no owner window.
            MessageBoxResult result = MessageBox.Show((from p in Application.Current.Windows.Cast<Window>()
                                                       where p.IsActive == true
                                                       select p).FirstOrDefault(), msg, caption, button, MessageBoxImage.Error);
            RemoveLightboxEffect();
            return result;
        }
        /// <summary>
        /// Shows a information message.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <param name="caption">The caption.</param>
        /// <returns></returns>
        public virtual MessageBoxResult ShowInfoMessage(string msg, string caption, MessageBoxButton button)
        {
            ApplyLightboxEffect();
            MessageBoxResult result = MessageBox.Show((from p in Application.Current.Windows.Cast<Window>()
                                                       where p.IsActive == true
                                                       select p).FirstOrDefault(), msg, caption, button, MessageBoxImage.Information);
            RemoveLightboxEffect();
            return result;
        }
        /// <summary>
        /// Shows a warning message.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <param name="caption">The caption.</param>
        /// <returns></returns>
        public virtual MessageBoxResult ShowWarnMessage(string msg, string caption, MessageBoxButton button)
        {
            ApplyLightboxEffect();
            MessageBoxResult result = MessageBox.Show((from p in Application.Current.Windows.Cast<Window>()
                                                       where p.IsActive == true
                                                       select p).FirstOrDefault(), msg, caption, button, MessageBoxImage.Warning);
            RemoveLightboxEffect();
            return result;
        }
        /// <summary>
        /// Shows a question message.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <param name="caption">The caption.</param>
        /// <returns></returns>
        public virtual MessageBoxResult ShowQuestionMessage(string msg, string caption, MessageBoxButton button)
        {
            ApplyLightboxEffect();
            MessageBoxResult result = MessageBox.Show((from p in Application.Current.Windows.Cast<Window>()
                                                       where p.IsActive == true
                                                       select p).FirstOrDefault(), msg, caption, button, MessageBoxImage.Question);
            RemoveLightboxEffect();
            return result;
        }
        /// <summary>
        /// Shows a message box without an icon, owned by the main window
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="caption"></param>
        /// <returns></returns>
        public virtual MessageBoxResult ShowMessage(string msg, string caption, MessageBoxButton button)
        {
            ApplyLightboxEffect();
            // Unlike the other message methods, this box is owned by
            // Application.Current.MainWindow rather than the active window, and it passes no icon.
            var result = MessageBox.Show(Application.Current.MainWindow, msg, caption, button);
            RemoveLightboxEffect();
            return result;
        }
        /// <summary>
        /// Shows an error message.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        /// <param name="caption">The caption.</param>
        /// <returns></returns>
        public virtual MessageBoxResult ShowErrorInfoMessage(string msg, string caption, MessageBoxButton button)
        {
            ApplyLightboxEffect();
            MessageBoxResult result = MessageBox.Show((from p in Application.Current.Windows.Cast<Window>()
                                                       where p.IsActive == true
                                                       select p).FirstOrDefault(), msg, caption, button, MessageBoxImage.Error);
            RemoveLightboxEffect();
            return result;
        }

        public bool OpenFileDialog(string initialFileName, string ext, string filter, string initialDir,
                                                    out string fileFullPath)
        {
            // The out path stays empty unless the user confirms the dialog.
            fileFullPath = "";

            // A null initialFileName throws NullReferenceException at Clone, before any dialog
            // appears or lightbox is applied.
            OpenFileDialog fd = new OpenFileDialog{FileName = (string)initialFileName.Clone(), DefaultExt = ext, Filter = filter, InitialDirectory = initialDir};
            ApplyLightboxEffect();
            bool? result =
                fd.ShowDialog((from p in Application.Current.Windows.Cast<Window>()
                               where p.IsActive == true
                               select p).FirstOrDefault());
            RemoveLightboxEffect();

            // On cancel, false is returned and fileFullPath keeps its empty value.
            if (result.Value)
            {
                fileFullPath = fd.FileName;
            }

            return result.Value;
        }

        public bool OpenFileDialog(string initialFileName, string ext, string filter, string initialDir,
                                                    out string[] fileFullPaths, bool isMultiSelect)
        {
            OpenFileDialog fd = new OpenFileDialog
                                {FileName = (string) initialFileName.Clone(), DefaultExt = ext, Filter = filter, InitialDirectory = initialDir, Multiselect = isMultiSelect};
            ApplyLightboxEffect();
            bool? result =
                fd.ShowDialog((from p in Application.Current.Windows.Cast<Window>()
                               where p.IsActive == true
                               select p).FirstOrDefault());
            RemoveLightboxEffect();

            // Process open file dialog box results
            fileFullPaths = new string[fd.FileNames.Length];
            // The out array is assigned before this check because C# requires an out parameter to
            // be set on every path; it takes the selected names only when the user confirms.
            if (result.Value)
            {
                fileFullPaths = fd.FileNames;
            }

            return result.Value;
        }

        public bool SaveFileDialog(string fileName, string ext, string filter, string initialDir,
                                                    string title, out string fileFullPath)
        {
            fileFullPath = String.Empty;
            // AddExtension appends DefaultExt when the typed name has none; for example, "report"
            // with ext "csv" becomes "report.csv".
            var sd = new SaveFileDialog
                         {AddExtension = true, FileName = (string) fileName.Clone(), DefaultExt = ext, Filter = filter, InitialDirectory = initialDir, Title = title};
            ApplyLightboxEffect();
            bool? result = sd.ShowDialog((from p in Application.Current.Windows.Cast<Window>()
                                          where p.IsActive == true
                                          select p).FirstOrDefault());
            RemoveLightboxEffect();
            if (result.Value)
            {
                fileFullPath = sd.FileName;
            }

            return result.Value;
        }

        public bool OpenDirectoryDialog(string initialDir, out string dirFullPath)
        {
            bool opened = false;
            dirFullPath = initialDir;
       
            // Uses the Windows Forms folder browser without the lightbox calls. On cancel,
            // dirFullPath keeps initialDir and false is returned.
            var fbd = new System.Windows.Forms.FolderBrowserDialog {SelectedPath = initialDir};

            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                opened = true;
                dirFullPath = fbd.SelectedPath;
            }

            return opened;
        }

        /// <summary>
        /// The shorter overloads fill in DEFAULT_LIGHTBOX_OPACITY and NaN coordinates; NaN makes
        /// the four-argument ShowWindow centre the window on its owner.
        /// </summary>
        public virtual bool? ShowWindow(IWindowContent content)
        {
            return ShowWindow(content, DEFAULT_LIGHTBOX_OPACITY);
        }

        public virtual bool? ShowWindow(IWindowContent content, double top, double left)
        {
            return ShowWindow(content, DEFAULT_LIGHTBOX_OPACITY, top, left);
        }

        public virtual bool? ShowWindow(IWindowContent content, double lightboxOpacity)
        {
            return ShowWindow(content, lightboxOpacity, Double.NaN, Double.NaN);
        }

        public bool? ShowWindow(IWindowContent content, double lightboxOpacity, double top, double left)
        {
            // Opacity is validated here first, so an out-of-range value throws before any window
            // is created.
            ApplyLightboxEffect(lightboxOpacity);
            // The window sizes itself to its content and is owned by the active window, which
            // keeps it above that window and gives CenterOwner a reference.
            var window = new Window
                             {
                                 SizeToContent = SizeToContent.WidthAndHeight,
                                 Owner = (from p in Application.Current.Windows.Cast<Window>()
                                          where p.IsActive == true
                                          select p).FirstOrDefault()
                             };

            // The OneWay binding reads the content's Title, so the window caption follows the
            // content's Title whenever that property reports a change.
            var titleBinding = new Binding("Title") {Mode = BindingMode.OneWay, Source = content};
            window.SetBinding(Window.TitleProperty, titleBinding);

            window.Content = content;
            // Equals is used because NaN == NaN is false, while Double.NaN.Equals(Double.NaN) is
            // true. Both coordinates must be real numbers for manual placement; otherwise the
            // window is centred on its owner.
            if ((!top.Equals(Double.NaN)) && (!left.Equals(Double.NaN)))
            {
                window.WindowStartupLocation = WindowStartupLocation.Manual;
                // Coordinates are converted from device pixels to WPF units before they are
                // assigned.
                Point dpiSafePoint = GetDpiSafeLocation(left, top);

                window.Top = dpiSafePoint.Y;
                window.Left = dpiSafePoint.X;
            }
            else
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // ShowDialog blocks until the window closes and returns the window's DialogResult as
            // it closes.
            bool? returnValue = window.ShowDialog();
            RemoveLightboxEffect();
            return returnValue;
        }

        /// <summary>
        /// Shows a window the caller built itself, modally, with the same lightbox bracketing; the
        /// owner and position are whatever the caller set.
        /// </summary>
        public virtual bool? ShowDialogWindow(Window window, double lightboxOpacity)
        {
            ApplyLightboxEffect(lightboxOpacity);
            bool? result = window.ShowDialog();
            RemoveLightboxEffect();
            return result;
        }

        public virtual bool? ShowDialogWindow(Window window)
        {
            return ShowDialogWindow(window, DEFAULT_LIGHTBOX_OPACITY);
        }

        public virtual bool? ShowDialogWindow(IDialogContent content)
        {
            return ShowDialogWindow(content, DEFAULT_LIGHTBOX_OPACITY);
        }

        public virtual bool? ShowDialogWindow(IDialogContent content, double top, double left)
        {
            return ShowDialogWindow(content, DEFAULT_LIGHTBOX_OPACITY, top, left);
        }

        public virtual bool? ShowDialogWindow(IDialogContent content, double lightboxOpacity)
        {
            return ShowDialogWindow(content, lightboxOpacity, Double.NaN, Double.NaN);
        }

        public bool? ShowDialogWindow(IDialogContent content, double lightboxOpacity, double top, double left)
        {
            // Dialog content goes through ShowWindow, so it gets the same auto-sized, title-bound,
            // owner-centred window.
            return ShowWindow(content, lightboxOpacity, top, left);
        }

        public Popup ShowPopup(UIElement placementTarget, PlacementMode placement, object content)
        {
            return ShowPopup(placementTarget, placement, content, false);
        }

        /// <summary>
        /// Returns the opened popup so the caller can keep it or close it. With StaysOpen false,
        /// the popup closes itself when the user clicks outside it.
        /// </summary>
        public Popup ShowPopup(UIElement placementTarget, PlacementMode placement, object content, bool useShadow)
        {
            var popup = new Popup();
            UIElement childElement;

            if (useShadow)
            {
                // The drop-shadow chrome's 6-unit margin leaves room for the shadow inside the
                // popup. Content sits in a ContentControl, so any object, including a non-visual
                // one, can be shown through data templates.
                var popupChild = new Microsoft.Windows.Themes.SystemDropShadowChrome
                {
                Margin = new Thickness(6),
                CornerRadius = new CornerRadius(5),
                Child = new ContentControl
                {
                    Content = content
                }
                };

                childElement = popupChild;
            }
            else
            {
                var contentControl = new ContentControl
                {
                    Content = content
                };
                childElement = contentControl;
            }
            // AllowsTransparency is needed so transparent areas, such as the shadow margin and
            // rounded corners, stay see-through.
            popup.AllowsTransparency = true;
            popup.PlacementTarget = placementTarget;
            popup.Placement = placement;
            popup.Child = childElement;
            popup.StaysOpen = false;
            // The popup opens last, after placement and child are set, so it is positioned against
            // its target when first shown.
            popup.IsOpen = true;
            return popup;
        }

        public Popup ShowPopup(UIElement placementTarget, PlacementMode placement, object content, int width, int height)
        {
            return ShowPopup(placementTarget, placement, content, width, height, false);
        }

        public Popup ShowPopup(UIElement placementTarget, PlacementMode placement, object content, int width, int height,
                               bool useShadow)
        {
            var popup = new Popup();
            UIElement childElement;

            if (useShadow)
            {
                var popupChild = new Microsoft.Windows.Themes.SystemDropShadowChrome
                                 {
                                     Margin = new Thickness(6),
                                     CornerRadius = new CornerRadius(5),
                                     Child = new ContentControl
                                             {
                                                 Content = content
                                             }
                                 };

                childElement = popupChild;
            }
            else
            {
                var contentControl = new ContentControl {Content = content};
                childElement = contentControl;
            }
            popup.AllowsTransparency = true;
            // Width and height are fixed on the popup itself; with a shadow, the 6-unit margin on
            // each side takes space out of those sizes.
            popup.Width = width;
            popup.Height = height;
            popup.PlacementTarget = placementTarget;
            popup.Placement = placement;
            popup.Child = childElement;
            popup.StaysOpen = false;
            popup.IsOpen = true;
            return popup;
        }

        /// <summary>
        /// Converts device-pixel coordinates to device-independent units using the main window's
        /// DPI scale. At 144 DPI, M11 is 1.5 and dpiX is 144, so a left of 300 becomes 300*96/144 =
        /// 200.
        /// </summary>
        protected Point GetDpiSafeLocation(Double left, Double top)
        {
            PresentationSource source = PresentationSource.FromVisual(Application.Current.MainWindow);

            // When the main window has no presentation source, for example before it is shown, the
            // coordinates are returned unchanged.
            if (source != null)
            {
                double dpiX = 96 * source.CompositionTarget.TransformToDevice.M11;
                double dpiY = 96 * source.CompositionTarget.TransformToDevice.M22;

                return new Point((left * 96) / dpiX, (top * 96) / dpiY);
            }
            else
            {
                return new Point(left, top);
            }
        }

        #endregion

        #region Animations

        public void ApplyLightboxEffect()
        {
            ApplyLightboxEffect(DEFAULT_LIGHTBOX_OPACITY);
        }

        protected void ApplyLightboxEffect(double lightboxOpacity)
        {
            // The range is inclusive: 0.0 and 1.0 are accepted, while 1.5 throws before any field
            // changes.
            if (lightboxOpacity < 0.0 || lightboxOpacity > 1.0)
            {
                throw new ArgumentOutOfRangeException("lightboxOpacity", "Lightbox opacity must be a double from 0.0 - 1.0");
            }

            _lightboxOpacity = lightboxOpacity;

            // The fade-in runs only once; while the flag is set, further calls just update
            // _lightboxOpacity.
            if (UseLightboxEffect && _lightboxEffectApplied == false)
            {
                // SingleOrDefault throws InvalidOperationException if more than one window reports
                // IsActive. With none, the result is null and the type test below fails.
                Window targetWindow = (from x in Application.Current.Windows.Cast<Window>()
                                       where x.IsActive == true
                                       select x).SingleOrDefault();

                // Only windows implementing ILightboxable can be dimmed; for any other window the
                // flag stays false.
                if (targetWindow is ILightboxable)
                {
                    ILightboxable targetLightboxWindow = targetWindow as ILightboxable;
                    var opacityAnimation = new DoubleAnimation(_lightboxOpacity, new Duration(TimeSpan.FromTicks(ANIMATION_TICKS)));
                    targetLightboxWindow.LightboxElement.BeginAnimation(UIElement.OpacityProperty, opacityAnimation);
                    // Making the overlay hit-testable lets it catch clicks meant for the window
                    // beneath.
                    targetLightboxWindow.LightboxElement.IsHitTestVisible = true;
                    _lightboxEffectApplied = true;
                }
            }
        }

        public void RemoveLightboxEffect()
        {
            // The Application.Current check makes this a no-op when no application object exists.
            if (UseLightboxEffect && _lightboxEffectApplied == true && Application.Current != null)
            {
                Window targetWindow = (from x in Application.Current.Windows.Cast<Window>()
                                       where x.IsActive == true
                                       select x).SingleOrDefault();

                if (targetWindow is ILightboxable)
                {
                    ILightboxable targetLightboxWindow = targetWindow as ILightboxable;
                    var opacityAnimation = new DoubleAnimation(0.0, new Duration(TimeSpan.FromTicks(ANIMATION_TICKS)));
                    // The flag is cleared only when the fade-out completes, so an Apply call
                    // during the 0.15-second fade still sees it set and starts no new fade-in.
                    opacityAnimation.Completed += opacityAnimation_Completed;
                    {
                        targetLightboxWindow.LightboxElement.BeginAnimation(UIElement.OpacityProperty, opacityAnimation);
                        // Hit testing is turned off at once, so clicks reach the window while the
                        // overlay is still fading.
                        targetLightboxWindow.LightboxElement.IsHitTestVisible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the same fade-out as the parameterless overload, but on the window passed in rather
        /// than on the active one.
        /// </summary>
        public void RemoveLightboxEffect(Window winObj)
        {
            if (UseLightboxEffect && _lightboxEffectApplied)
            {
                Window targetWindow = winObj;
                if (targetWindow is ILightboxable)
                {
                    ILightboxable targetLightboxWindow = targetWindow as ILightboxable;
                    var opacityAnimation = new DoubleAnimation(0.0, new Duration(TimeSpan.FromTicks(ANIMATION_TICKS)));
                    opacityAnimation.Completed += opacityAnimation_Completed;
                    {
                        targetLightboxWindow.LightboxElement.BeginAnimation(UIElement.OpacityProperty, opacityAnimation);
                        targetLightboxWindow.LightboxElement.IsHitTestVisible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Handles both fade-out animations; resetting the flag lets the next ApplyLightboxEffect
        /// fade in again.
        /// </summary>
        void opacityAnimation_Completed(object sender, EventArgs e)
        {
            Window mainWindow = (from x in Application.Current.Windows.Cast<Window>()
                                 where x.Name.Equals(MAIN_WINDOW_NAME)
                                 select x).SingleOrDefault();

            _lightboxEffectApplied = false;
        }

        #endregion
    }
}
