using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Windows.Data;
using System.Windows.Input;

using DYMO.WPFCommon.Controls;
using DYMO.WPFCommon.HelperClasses;

namespace DYMO.Rhino.Common.HelperClasses
{
  /// <summary>
  /// Simplifies visibility and binding of the breaker editor pole formatting bar
  /// </summary>
  public class BreakerPoleFormattingBarHelper : IDisposable
  {

    /// <summary>
    /// Delay in milliseconds before a bar that is not yet visible appears when a relaxed show is
    /// requested.
    /// </summary>
    private const int POPUP_DELAY_INITIAL = 500;
    /// <summary>
    /// Zero means show at once; ShowFormattingBar treats any delay of zero as a synchronous show
    /// rather than a timer start.
    /// </summary>
    private const int POPUP_DELAY_RESHOW = 0;
    /// <summary>
    /// Delay in milliseconds before a relaxed hide or a mouse leave closes the bar.
    /// </summary>
    private const int POPUP_DELAY_HIDE = 2000;

    /// <summary>
    /// Created on first use, so the bar, its handlers and the main window hook exist only once the
    /// helper is actually used.
    /// </summary>
    private Lazy<BreakerPoleFormattingBar> _poleFormattingBar;
    /// <summary>
    /// The timer fires on a thread-pool thread, so its callback must marshal back to the bar's
    /// dispatcher.
    /// </summary>
    private Lazy<Timer> _popupTimer;
    private FrameworkElement _popupTarget;
    private Canvas _poleEditorCanvas;

    private BreakerPoleFormattingBar PoleFormattingBar
    {
        get { return _poleFormattingBar.Value; }
    }

    private Timer PopupTimer
    {
        get { return _popupTimer.Value; }
    }

    /// <summary>
    /// Default Constructor.  Sets up mouse event handlers.
    /// </summary>
    public BreakerPoleFormattingBarHelper()
    {
      // Builds the bar collapsed and hooks main window clicks; this runs on first access of
      // PoleFormattingBar, which needs Application.Current.MainWindow to exist by then.
      _poleFormattingBar = new Lazy<BreakerPoleFormattingBar>(() =>
      {
        var bar = new BreakerPoleFormattingBar
        {
          Visibility = System.Windows.Visibility.Collapsed,
        };

        bar.MouseEnter += PoleFormattingBar_MouseEnter;
        bar.MouseLeave += PoleFormattingBar_MouseLeave;

        // register for clicks on main window so that we can close the popup
        Application.Current.MainWindow.PreviewMouseDown += MainWindow_PreviewMouseDown;
        // Keeps the bar above other children of the pole editor canvas.
        Panel.SetZIndex(bar, 100);

        return bar;
      });

      // Due time and period of -1 create the timer disarmed; Change arms it later.
      _popupTimer = new Lazy<Timer>(() => new System.Threading.Timer(OnPopupTimerCallback, null, -1, -1));
    }

    /// <summary>
    /// Releases the timer and detaches the formatting bar.
    /// </summary>
    public void Dispose()
    {
        // Checking IsValueCreated avoids creating a timer or bar just to dispose it.
        if (_popupTimer.IsValueCreated)
        {
            // cancel any outstanding actions
            PopupTimer.Dispose();
        }

        if (_poleFormattingBar.IsValueCreated)
        {
            // Unhooking the main window handler lets the window drop its reference to this helper.
            Application.Current.MainWindow.PreviewMouseDown -= MainWindow_PreviewMouseDown;

            // CloseFormattingBar also clears the pole selection through the bar's command.
            CloseFormattingBar();

            PoleFormattingBar.MouseEnter -= PoleFormattingBar_MouseEnter;
            PoleFormattingBar.MouseLeave -= PoleFormattingBar_MouseLeave;

            // The canvas is only set once ShowPopup has run, so the bar may never have been added.
            if (_poleEditorCanvas != null)
            {
                _poleEditorCanvas.Children.Remove(PoleFormattingBar);
            }
        }

        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Set the pole editing direction.
    /// </summary>
    /// <param name="orientation"></param>
    public void InitializeBreakerPoleBar(Orientation orientation)
    {
      PoleFormattingBar.Orientation = orientation;
    }

    /// <summary>
    /// Handles pole formatting bar mouse enter event.  This cancels the hide/show timer.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PoleFormattingBar_MouseEnter(object sender, MouseEventArgs e)
    {
      // Disarms any pending show or hide while the pointer is over the bar.
      PopupTimer.Change(-1, -1);
    }

    /// <summary>
    /// Handles pole formatting bar mouse leave event.  This starts the hide timer.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PoleFormattingBar_MouseLeave(object sender, MouseEventArgs e)
    {
      _popupTarget = null;
      // With no target left, the timer callback will close the bar rather than reshow it.
      PopupTimer.Change(POPUP_DELAY_HIDE, -1);    // after 2 seconds dismiss formatting bar
    }

    /// <summary>
    /// Handles main window preview mouse down events to dismiss the formatting bar.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void MainWindow_PreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
      // is the mouse already over the format bar?
      if (!PoleFormattingBar.IsMouseOver)
      {
        // close it
        CloseFormattingBar();
      }
    }

    /// <summary>
    /// Make sure this gets executed on the correct Dispatcher.
    /// </summary>
    /// <param name="state"></param>
    private void OnPopupTimerCallback(object state)
    {
      // Timer callbacks run off the UI thread; BeginInvoke moves the show or close onto the bar's
      // dispatcher.
      PoleFormattingBar.Dispatcher.BeginInvoke(new Action(() =>
        {
          // _popupTarget is read when the dispatched action runs, so the latest show or hide
          // request wins.
          if (_popupTarget == null)
          {
            CloseFormattingBar();
          }
          else
          {
            ShowPopup(_popupTarget);
          }
        }));
    }


    /// <summary>
    /// Call this to show the formatting bar.
    /// </summary>
    /// <param name="target">The visual element under this popup</param>
    /// <param name="relaxed">If true, select the optimum timing to show the popup - returns immediately if the popup is already visible and set to display time of 500mS.   If false, show the popup immediately.</param>
    public void ShowFormattingBar(FrameworkElement target, bool relaxed)
    {
      // Stored before any timer start so a delayed callback shows this target.
      _popupTarget = target;

      // how long to show the popup?
      int delay = relaxed
        ? (PoleFormattingBar.IsVisible
            ? POPUP_DELAY_RESHOW
            : POPUP_DELAY_INITIAL)
            : POPUP_DELAY_RESHOW;

      // A positive delay only arms the timer; the bar appears when the callback runs.
      if (delay > 0)
      {
        PopupTimer.Change(delay, -1);
      }
      else
      {
        // Any pending hide is cancelled before the synchronous show so it cannot close the new
        // popup.
        PopupTimer.Change(-1, -1);
        ShowPopup(_popupTarget);
      }
    }

    /// <summary>
    /// Call this to hide the formatting bar.
    /// </summary>
    /// <param name="relaxed">If true, closes the formatting popup using the hide delay time.  If false, hides the formatting bar immediately</param>
    public void HideFormattingBar(bool relaxed)
    {
      // Clearing the target makes a later timer callback close the bar instead of showing it.
      _popupTarget = null;

      // do we have a popup and is a delayed hide requested?
      if (PoleFormattingBar.IsVisible && relaxed)
      {
        // set the timer to hide the popup in the future
        PopupTimer.Change(POPUP_DELAY_HIDE, -1);
      }
      else
      {
        // hide it now!
        PopupTimer.Change(-1, -1);
        CloseFormattingBar();
      }
    }

    /// <summary>
    /// Calculates the best position for the format popup and moves it.
    /// Must be called inside a guarded region.
    /// </summary>
    /// <param name="target"></param>
    private void AdjustPopupPlacement(FrameworkElement target)
    {
      // this code implements a horiz/vert popup.  the placement rectangle is set so that the popup appears
      // immediately over a breaker.

        var rootMainWindow = Application.Current.MainWindow.FindVisualChild<Grid>("mainGrid");

        // get the required dimensions
        var ancestorMainWindowSize = new Size(rootMainWindow.ActualWidth, rootMainWindow.ActualHeight);
        // Valid only after the Measure call in ShowPopup has run.
        var popupDesiredSize = PoleFormattingBar.DesiredSize;

        // calc the rect we want to use in absolute screen coords
        var targetRectInAncestorBounds = target.GetVisibleRect(rootMainWindow);
        // An empty visible rect means the target is scrolled out of view; a zero-size rect at the
        // target's origin is used instead.
        if (targetRectInAncestorBounds.IsEmpty)
        {
            targetRectInAncestorBounds =
              target.TransformToAncestor(rootMainWindow)
              .TransformBounds(new Rect(0, 0, 0, 0));
        }

        // calc the point on the visual tree we want to use for our placement rectangle
        var poleEditorWindowLocation = new Point(0, 0);

        // The target is expected to sit inside a CanvasNavigationBar whose ZoomTarget names the
        // editor element.
        var editorNavBar = target.FindVisualParent<CanvasNavigationBar>();
        var editor = editorNavBar.FindVisualChild<FrameworkElement>(editorNavBar.ZoomTarget);
        if (PoleFormattingBar.Orientation == System.Windows.Controls.Orientation.Vertical)
        {
            // vertical popup style 
            // align with the top of the target, stack on the left of the breaker.  Search for space on the right if the pole has just been dragged.
            poleEditorWindowLocation.Y = targetRectInAncestorBounds.Top;

            // Enough room on the left: the bar's right edge touches the target's left edge.
            if (targetRectInAncestorBounds.Left >= popupDesiredSize.Width)
            {
                poleEditorWindowLocation.X = targetRectInAncestorBounds.Left - popupDesiredSize.Width;
            }
            else if (ancestorMainWindowSize.Width - targetRectInAncestorBounds.Right >= popupDesiredSize.Width)
            {
                // Otherwise, with enough room on the right, the bar's left edge touches the target's right edge.
                poleEditorWindowLocation.X = targetRectInAncestorBounds.Right;
            }
            else
            {
                // default placement.  target is close to left edge of pole editor.  
                // bounding rect of the label edit frame inside the pole editor.
                var labelEditFrame = editor.FindVisualChild<LabelEditFrame>();
                // Fallback places the bar just right of the label edit frame.
                var poleEditorRectInBounds = labelEditFrame.TransformToAncestor(rootMainWindow).TransformBounds(new Rect(0, 0, labelEditFrame.ActualWidth, labelEditFrame.ActualHeight));
                poleEditorWindowLocation.X = poleEditorRectInBounds.Right;
            }
        }
        else
        {
            // horizontal popup style
            // if there is space below the target position placeholder under target.  otherwise on top of pole editor
            poleEditorWindowLocation.X = targetRectInAncestorBounds.Left;

            // Space measured from the target's top; if the bar fits, it goes below the target or
            // is clamped to the bottom edge.
            if (ancestorMainWindowSize.Height - targetRectInAncestorBounds.Top > popupDesiredSize.Height)
            {
                // enough space below?
                if (ancestorMainWindowSize.Height - targetRectInAncestorBounds.Bottom >= popupDesiredSize.Height)
                {
                    poleEditorWindowLocation.Y = targetRectInAncestorBounds.Bottom;
                }
                else
                {
                    // Not enough room under the target's bottom, so the bar is pinned against the
                    // bottom of the main grid.
                    poleEditorWindowLocation.Y = ancestorMainWindowSize.Height - popupDesiredSize.Height;
                }
            }
            else
            {
                // above it
                var poleEditorRectInBounds = editor
                    .TransformToAncestor(rootMainWindow)
                    .TransformBounds(new Rect(0, 0, editor.ActualWidth, editor.ActualHeight));

                // Too little room below, so the bar sits directly above the editor.
                poleEditorWindowLocation.Y =
                    poleEditorRectInBounds.Top - popupDesiredSize.Height;
            }
        }

        // transform point into canvas
        var posInCarret = rootMainWindow.TransformToDescendant(_poleEditorCanvas).Transform(poleEditorWindowLocation);
        // move the popup
        Canvas.SetLeft(PoleFormattingBar, (int)posInCarret.X);
        // Coordinates are truncated to whole pixels.
        Canvas.SetTop(PoleFormattingBar, (int)posInCarret.Y);
    }

    /// <summary>
    /// Sets a binding on the format popup.
    /// Must be called inside a try catch block
    /// </summary>
    public void SetFormatBarBinding(DependencyProperty property, string name, object source, BindingMode mode = BindingMode.Default)
    {
      // Binds the bar's property to the named path on source; mode defaults to the property's own
      // default.
      var binding = new Binding(name)
      {
        Source = source,
        Mode = mode
      };

      PoleFormattingBar.SetBinding(property, binding);
    }

    /// <summary>
    /// Close the popup formatting bar and clean up its visibility behaviors.
    /// </summary>
    public void CloseFormattingBar()
    {
      // Setting Collapsed is skipped when the bar is not visible, but the selection is cleared
      // either way.
      if (PoleFormattingBar.IsVisible)
      {
        PoleFormattingBar.Visibility = Visibility.Collapsed;
      }

      ClearPoleSelection();
    }

    /// <summary>
    /// Clears the pole selection or the active breaker
    /// </summary>
    private void ClearPoleSelection()
    {
      PoleFormattingBar.ShowAllBreakers = false;
      // Executing with null clears the active breaker highlight.
      PoleFormattingBar.SetActiveBreakerCommand.Execute(null);  // don't show highlight
    }

    /// <summary>
    /// On first show, adds the bar to the canvas and measures it so DesiredSize is known before
    /// placement.
    /// </summary>
    private void ShowPopup(FrameworkElement target)
    {
        if (_poleEditorCanvas == null)
        {
            _poleEditorCanvas = Application.Current.MainWindow.FindVisualChild<Canvas>("poleEditorCanvas");
            _poleEditorCanvas.Children.Add(PoleFormattingBar);

            // Templating and measuring with infinite space give the bar its natural size for
            // AdjustPopupPlacement.
            PoleFormattingBar.ApplyTemplate();

            // move popup so that it can calc its size
            PoleFormattingBar.Measure(
              new Size(double.PositiveInfinity, double.PositiveInfinity));
        }

        // position him next to the target
        AdjustPopupPlacement(target);

        // show him!
        PoleFormattingBar.Visibility = Visibility.Visible;
    }
  }
}
