using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DYMO.Common;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.WPFCommon.AttachedProperties;
using DYMO.WPFCommon.Controls;
using DYMO.WPFCommon.KeyboardShortcuts;
using DYMO.WPFCommon.HelperClasses;

namespace DYMO.Rhino.Services
{
	/// <summary>
	/// The Keyboard shortcut service.
	/// </summary>
	[Export(typeof(IKeyboardShortcutService))]
	[PartCreationPolicy(CreationPolicy.Shared)]
	public class KeyboardShortcutService : IKeyboardShortcutService

	{
		private bool _tileState;
		private Window _window;
		private Dictionary<IEventedDisposable, List<IKeyboardShortcut>> _disposableList;
		private readonly Regex _numpadRegex = new Regex("NUMPAD[0-9]");
		private readonly Regex _digitRegex = new Regex("D[0-9]");
		private Dictionary<string, IKeyboardShortcut> _shortcuts = new Dictionary<string, IKeyboardShortcut>();
		private List<KeyboardShortcutTile> _tiles = new List<KeyboardShortcutTile>();

		#region Properties

		  /// <summary>
		  /// Gets or sets the Tile visibility state.
		  /// </summary>
		private bool TileVisibilityState
		{
			get
			{
				return _tileState;
			}
			set
			{
				// Listeners are only added or removed on a real change, so repeated sets never
				// attach the same handler twice.
				if (value != _tileState)
				{
					_tileState = value;
					if (_tileState)
					{
						StartListening();
					}
					else
					{
						StopListening();
					}
				}
			}
		}

		/// <summary>
		/// Gets the shortcuts.
		/// </summary>
		private Dictionary<string, IKeyboardShortcut> Shortcuts
		{
			get { return _shortcuts; }
		}

		/// <summary>
		/// Gets the window.
		/// </summary>
		private Window Window
		{
			get
			{
				if (_window == null)
				{
					_window = Application.Current.Windows.Cast<Window>().FirstOrDefault(p => p.IsActive);
				}
				return _window;
			}
			set { _window = value; }
		}

		private string KeyCache { get; set; }
		private IKeyboardShortcut CurrentShortcut { get; set; }

		/// <summary>
		/// Gets the disposable list.
		/// </summary>
		private Dictionary<IEventedDisposable, List<IKeyboardShortcut>> DisposableList
		{
			get
			{
				if (_disposableList == null)
				{
					_disposableList = new Dictionary<IEventedDisposable, List<IKeyboardShortcut>>();
				}
				return _disposableList;
			}
		}

		#endregion

        #region Methods

		/// <summary>
		/// Starts listening for keyboard keys and mouse down events on parent window.
		/// </summary>
		private void StartListening()
		{
			// The window is resolved lazily; if no window is passed and none is active, these
			// lines throw.
			Window.PreviewKeyDown += MainWindow_PreviewKeyDown;
			Window.PreviewMouseDown += MainWindow_PreviewMouseDown;
			Window.Deactivated += MainWindow_Deactivated;

			ShowTiles();
			// The cache is cleared only when a session starts or a shortcut runs, so a stopped
			// session leaves stale keys until the next start.
			KeyCache = string.Empty;
			CurrentShortcut = null;
		}

		/// <summary>
		/// Stops the listening for keyboard keys and mouse down events on parent window.
		/// </summary>
		private void StopListening()
		{
			Window.PreviewKeyDown -= MainWindow_PreviewKeyDown;
			Window.PreviewMouseDown -= MainWindow_PreviewMouseDown;
			Window.Deactivated -= MainWindow_Deactivated;

			HideTiles();
			CurrentShortcut = null;
		}

		/// <summary>
		/// Toggles the state the KeyboardShortcutTiles and displays available shortcuts or hides it.
		/// </summary>
		/// <param name="window">Window to be used to start or stop the listen for keyboard keys and mouse down event.</param>
		public void ToggleState(Window window)
		{
			// On stop the new window is stored after detaching, so handlers come off the window
			// they were attached to; on start it is stored first so they go onto the new one.
			if (TileVisibilityState)
			{
				TileVisibilityState = false;
				Window = window;
			}
			else
			{
				Window = window;
				TileVisibilityState = true;
			}
		}

		/// <summary>
		/// Main Window deactivated event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MainWindow_Deactivated(object sender, EventArgs e)
		{
			TileVisibilityState = false;
		}

		/// <summary>
		/// Checks key cache after key stroke, executes shortcut associated with key cache or hides shortcut tiles if no shortcut
		/// is associated with key cache
		/// </summary>
		/// <param name="sender">Object calling the event.</param>
		/// <param name="e">Key event handlers for shortcut keys.</param>
		private void MainWindow_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Alt key causes problems.
			if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
			{
				return;
			}

			// If the user hits escape or tab key
            // we cancel.
			if (CancelKey(e))
			{
				return;
			}

			// keep track of when we should hide the tiles.
			bool hideTiles = true;
			
            // we always want the tool tips to show so we don't stop listening on keystrokes
			// until they hit escape.
			// so when we hit a key, add it to the key cache and check to see if there is a shortcut available for
            // this key combination.
            // Note that we allow keys if NumLock is off to use numpad 7,8,9 as
			// D7,D8,D9 for the shortcut key purposes.
            KeyCache += StripNumPrefix(e.Key.ToString().ToUpper());

            // The cache is compared with every key; an exact match runs that shortcut and stops,
            // while a key that merely starts with the cache keeps the tiles open for the next
            // keystroke. With keys "1" and "12", typing 1 runs "1" at once, so "12" can never be
            // reached.
            foreach (string key in Shortcuts.Keys)
            {
                // See if there is a match on this keystroke.
                if (KeyCache.Equals(key))
                {
                    // Keep track of the current shortcut
                    // THIS IS REQUIRED BECAUSE many of our commands actually change the tool tips IN
                    // THE EXECUTION PROCESS
                    CurrentShortcut = Shortcuts[key].Clone();

                    // Refresh the tiles before executing.
                    ShowTiles();

                    // Execute what we can with our current shortcut.
                    ExecuteShortcut();
                    e.Handled = true;

                    // reset or state
                    KeyCache = string.Empty;
                    hideTiles = false;
                    break;
                }
                // A prefix match only clears the hide flag; if no key equals or starts with the
                // cache, the session ends below, which also drops the listeners.
                if (key.StartsWith(KeyCache))
                {
                    // No need to hide the tiles because we have a partial match.
                    // Just use this to check out state and reshow it if it is still open.
                    hideTiles = false;
                }
            }

			// hide the tiles state!
			if (hideTiles)
			{
				TileVisibilityState = false;
			}
		}

		/// <summary>
		/// Hide the tool tips if the user clicks anywhere in the window.
		/// </summary>
		/// <param name="sender">Object calling the event.</param>
		/// <param name="e">Mouse event handlers for shortcut keys.</param>
		private void MainWindow_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			// The click is not consumed, so the control under the mouse still receives it after
			// the tiles close.
			e.Handled = false;
			ToggleState(Window);
		}

		/// <summary>
		/// Cancels the shortcut keyboard session.
		/// </summary>
		/// <param name="e">Key event arguments.</param>
		/// <returns></returns>
		private bool CancelKey(KeyEventArgs e)
		{
			bool result = false;

			if (e.Key == Key.Escape || e.Key == Key.Tab)
			{
				result = true;
				// Escape and Tab end the session and still reach the focused control.
				e.Handled = false;
				ToggleState(Window);
			}
			return result;
		}

		/// <summary>
		/// Executes the shortcut or hides the shortcut tiles if the shortcut restricts tile view.
		/// </summary>
		private void ExecuteShortcut()
		{
			// HideTilesAfterCommand is checked before and after the command, because the command
			// may reopen the tiles through ToggleState or a new registration.
			IKeyboardShortcut shortcut = CurrentShortcut;

			if (shortcut.HideTilesAfterCommand)
			{
				TileVisibilityState = false;
			}

			// A disabled control still matches its key, but its command is skipped.
			if (shortcut.Command != null)
			{
				// Disabled controls show just a tile, not the actual command.
				if (shortcut.Control.IsEnabled)
				{
					    // Trigger the attached shortcut command.
					    shortcut.Command.Execute(shortcut);
				}
			}

			if (TileVisibilityState && shortcut.HideTilesAfterCommand)
			{
				TileVisibilityState = false;
			}
		}

        /// <summary>
        /// Registers the shortcut.
        /// </summary>
        /// <param name="shortcut">The shortcut.</param>
        /// <exception cref="System.ArgumentException">If an attempt is made to register multiple shortcuts with the same shortcut strings.</exception>
		public void RegisterShortcut(IKeyboardShortcut shortcut)
		{
			// Content is the dictionary key, so only one active shortcut may own a given string. A
			// second one throws unless the old entry is a disconnected list item or equals the new
			// one, and then the old one is unregistered first so its control and dispose events
			// are detached.
			if (Shortcuts.ContainsKey(shortcut.Content))
			{
				IEquatable<IKeyboardShortcut> controlShortcut = Shortcuts[shortcut.Content] as IEquatable<IKeyboardShortcut>;

				if (IsDisconnectedListViewItem(controlShortcut))
				{
					// this happens when the user pages forward and back, usually happens with PageShortcuts
					// in our virtual collections.
					UnRegisterShortcut(controlShortcut as IKeyboardShortcut);
					// The new control is hooked up through AddShortcut like any other registration.
					AddShortcut(shortcut);
				}
				else
				{
					if (!controlShortcut.Equals(shortcut))
					{
						throw new ArgumentException(string.Format("Cannot have duplicate keyboard shortcut strings active: {0}", shortcut.Content));
					}
					else
					{
						// this does happen when they move a controls position, I think because of the animations going on.
						UnRegisterShortcut(controlShortcut as IKeyboardShortcut);
						AddShortcut(shortcut);
					}
				}
			}
			else
			{
				AddShortcut(shortcut);
			}

			// if the tips are visible, then update them from their current state to show new shortcut.
			if (TileVisibilityState)
			{
				ShowTiles();
			}
		}

        /// <summary>
        /// Unregisters the shortcut.
        /// </summary>
        /// <param name="shortcut">The shortcut.</param>
		public void UnRegisterShortcut(IKeyboardShortcut shortcut)
		{
			if (shortcut.Content != null)
			{
				if (Shortcuts.Remove(shortcut.Content))
				{
					RemoveControlEvents(shortcut);

					//verify that unregistered shortcut is not visible
					if (TileVisibilityState)
					{
						HideTile(shortcut);
					}
				}
			}
		}

		/// <summary>
		/// Adds the shortcut.
		/// </summary>
		/// <param name="cut">Shortcut to add.</param>
		private void AddShortcut(IKeyboardShortcut cut)
		{
			// Every registered control is hooked so that unloading, hiding or disabling it removes
			// its entry; this dictionary otherwise holds controls from several visual trees alive.
			Shortcuts[cut.Content] = cut;

			// Because this dictionary can hold elements from different trees, it is our only means of garbage collection.
			cut.Control.Unloaded += Control_Unloaded;
			cut.Control.IsVisibleChanged += Control_IsVisibleChanged;
			cut.Control.IsEnabledChanged += Control_IsEnabledChanged;

			IEventedDisposable clean = cut.UnRegisterOnDispose;

			// when an owner view model is disposed, we need to be aware so we can unregister those shortcuts.
			if (clean != null)
			{
				// One Disposing handler is attached per owner, however many shortcuts it owns; the
				// list gathers them so they can all be unregistered together.
				if (DisposableList.ContainsKey(clean))
				{
					DisposableList[clean].Add(cut);
				}
				else
				{
					DisposableList.Add(clean, new List<IKeyboardShortcut>() { cut });
					clean.Disposing += UnRegisterOnDispose_Disposing;
				}
			}
		}

		/// <summary>
		/// Removes the UI events.
		/// </summary>
		/// <param name="cut">Shortcut.</param>
		private void RemoveControlEvents(IKeyboardShortcut cut)
		{
			// Because this dictionary can hold elements from different trees, it is our only means of garbage collection.
			cut.Control.Unloaded -= Control_Unloaded;
			cut.Control.IsVisibleChanged -= Control_IsVisibleChanged;
			cut.Control.IsEnabledChanged -= Control_IsEnabledChanged;

			// when an owner view model is disposed, we need to be aware so we can unregister those shortcuts.
			IEventedDisposable clean = cut.UnRegisterOnDispose;
			if (clean != null && DisposableList.ContainsKey(clean))
			{
				List<IKeyboardShortcut> owned = DisposableList[clean];
				owned.Remove(cut);
				if (owned.Count == 0)
				{
					DisposableList.Remove(clean);
					clean.Disposing -= UnRegisterOnDispose_Disposing;
				}
			}
		}

		/// <summary>
		/// We need to unregister the shortcuts that belong to a controller cut if the controller is disposed.
		/// We need this when we have open tabs and then do a new label with tabs open.
		/// </summary>
		void UnRegisterOnDispose_Disposing(object sender, EventArgs e)
		{
			IEventedDisposable disposable = sender as IEventedDisposable;
			// This throws KeyNotFoundException if the sender is not a tracked owner.
			List<IKeyboardShortcut> shortcuts = DisposableList[disposable];
			KeyboardShortcutsProperties.GetInfo(sender as FrameworkElement);
			
			// UnRegisterShortcut removes the Disposing handler once the last shortcut goes, and the
			// final removal below repeats that harmlessly.
			foreach (IKeyboardShortcut shortcut in shortcuts.ToArray())
			{
				// Unregister the shortcuts
				UnRegisterShortcut(shortcut);
			}

			// Now lose this owner too.
			DisposableList.Remove(disposable);

			// remove the delegate just to keep everything clean.
			disposable.Disposing -= UnRegisterOnDispose_Disposing;
		}

		/// <summary>
		/// Control enabled event handler.
		/// </summary>
		/// <param name="sender">Object calling the event.</param>
		/// <param name="e">Event handlers for shortcut control state changes.</param>
		private void Control_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (sender != null)
			{
				var shortcut = sender as FrameworkElement;
                // Check to see if any of the shortcut controls are changing their state.
                // If we find one, then check to see what the new state is and adjust the dictionary to
                // reflect the new state.
                var ourShortcut = KeyboardShortcutsProperties.GetInfo(shortcut);
                if (ourShortcut != null)
                {
                    // Only disabling removes the shortcut; re-enabling does not restore it, and
                    // the owner must register again.
                    if (!ourShortcut.Control.IsEnabled)
                    {
                        // disabled things don't get to stay limited to parents because of all of our problems
                        // with overlapping labels,layers classes and canvases.
                        UnRegisterShortcut(ourShortcut);
                    }
                }
			}
		}

		/// <summary>
		/// Unregister the shortcut of a control that is no longer visible.
		/// </summary>
		private void Control_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (sender != null)
			{
				// Check to see if any of the shortcut controls are changing their state.
				// If the control is becoming hidden, remove its shortcut.
                var ourShortcut = KeyboardShortcutsProperties.GetInfo(sender as FrameworkElement);
                if (ourShortcut != null)
                {
                    // Only hiding removes the shortcut; it is not re-added when shown again.
                    if (!ourShortcut.Control.IsVisible)
                    {
                        UnRegisterShortcut(ourShortcut);
                    }
                }
			}
		}

		/// <summary>
		/// Controls unloaded event handler.
		/// </summary>
		/// <param name="sender">Object calling the event.</param>
		/// <param name="e">Event handlers for shortcut control state changes.</param>
		private void Control_Unloaded(object sender, RoutedEventArgs e)
		{
			if (sender != null)
			{
				// Lets find the first item in the dictionary with this sender.
				var shortcut = Shortcuts.Values.First(c => c.Control.Equals(sender));

				if (shortcut != null)
				{
					UnRegisterShortcut(shortcut);
				}
			}
		}

		/// <summary>
		/// Shows all the tiles.
		/// </summary>
		private void ShowTiles()
		{
			// All tiles are closed and rebuilt each time, so tiles never pile up across refreshes.
			HideTiles();

			// When some shortcut limits tiles to children of a named parent and other controls sit
			// under that parent, only those shortcuts are shown; otherwise every shortcut gets a
			// tile.
			List<IKeyboardShortcut> allowedShortcuts = FindRestrictedShortcuts();
			foreach (IKeyboardShortcut shortcut in allowedShortcuts)
			{
				ShowTile(shortcut);
			}

			RestrictTiles();
		}

		/// <summary>
		/// Restricts the tiles.
		/// </summary>
		private void RestrictTiles()
		{
			// go through the currently visible tiles and make sure they are supposed to be there.
			foreach (KeyboardShortcutTile tile in _tiles.ToArray())
			{
				if (Shortcuts.ContainsKey(tile.ShortcutContent))
				{
					IKeyboardShortcut shortcut = Shortcuts[tile.ShortcutContent];
					if (shortcut.ShowOnlyMyTiles)
					{
						// hide all the tiles that are outside shortcuts visual tree as long as it is not visible.
						foreach (KeyboardShortcutTile other in _tiles.ToArray())
						{
							// This indexer throws if a tile's content was unregistered but its
							// tile was not closed.
							IKeyboardShortcut otherShortcut = Shortcuts[other.ShortcutContent];
							FrameworkElement foundElement = otherShortcut.Control.FindVisualParent(shortcut.LimitTilesToChildrenOf);
							if (foundElement == null)
							{
								HideTile(otherShortcut);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Attempts to find the restricted shortcuts
		/// </summary>
		/// <returns></returns>
		private List<IKeyboardShortcut> FindRestrictedShortcuts()
		{
			List<IKeyboardShortcut> restrictedShortcuts = new List<IKeyboardShortcut>();
			bool isLatest = false;

			foreach (IKeyboardShortcut shortcutInfo in Shortcuts.Values)
			{
				List<string> searchParents = new List<string>();
				searchParents.Add(shortcutInfo.LimitTilesToChildrenOf);
				searchParents.Add(shortcutInfo.LimitTilesToChildrenOfAnother);
				foreach (string limit in searchParents)
				{
					if (!string.IsNullOrEmpty(limit))
					{
						// We may have added it earlier on another loop.
						foreach (IKeyboardShortcut otherShortcutInfo in Shortcuts.Values)
						{
							if (!otherShortcutInfo.Equals(shortcutInfo))
							{
								FrameworkElement otherFound = otherShortcutInfo.Control.FindVisualParent(limit);
								if (otherFound != null)
								{
									// One control can be added more than once here; only the
									// limiting shortcut itself is checked for duplicates.
									restrictedShortcuts.Add(otherShortcutInfo);
									if (!restrictedShortcuts.Contains(shortcutInfo))
									{
										restrictedShortcuts.Add(shortcutInfo);
									}
									if (limit == shortcutInfo.LimitTilesToChildrenOf)
									{
										isLatest = true;
									}
								}
							}
						}
					}
				}
			}

			// Without a match on the primary LimitTilesToChildrenOf, a match found only through
			// LimitTilesToChildrenOfAnother is ignored and all shortcuts are shown.
			if (restrictedShortcuts.Count == 0 || !isLatest)
			{
				restrictedShortcuts = new List<IKeyboardShortcut>(Shortcuts.Values);
			}

			return restrictedShortcuts;
		}
		
		/// <summary>
		/// Shows the tile.
		/// </summary>
		/// <param name="shortcut">The shortcut to show.</param>
		private void ShowTile(IKeyboardShortcut shortcut)
		{
			bool controlIsAlive = shortcut.Control != null;
			// Reading IsEnabled throws when Control is null, so the alive check never protects
			// against that.
			bool controlIsEnabled = shortcut.Control.IsEnabled;

			// don't display stuff that isn't in view or not visibile
			if (controlIsAlive && controlIsEnabled)
			{

				KeyboardShortcutTile tile = new KeyboardShortcutTile();
				tile.ShortcutContent = shortcut.Content;
				tile.PlacementTarget = shortcut.Control;

				// Type names are matched as strings; UnRegisterOnDispose must not be null here or
				// this line throws.
				if (shortcut.Control.GetType().Name == "EditObjectFrameList" && shortcut.UnRegisterOnDispose.GetType().Name == "FlagEditorViewModel")
				{
					tile.HorizontalOffset -= LabelEditFrameMediator.Instance.LabelEditFrame.Margin.Left;
				}

				// This checks nulls too which is the same and works better.
				if (!string.IsNullOrEmpty(shortcut.Content.Trim()))
				{
					tile.IsOpen = true;
				}
				else
				{
					tile.IsOpen = false;
				}

				_tiles.Add(tile);
			}
		}

		/// <summary>
		/// Hides all tiles.
		/// </summary>
		private void HideTiles()
		{
			foreach (KeyboardShortcutTile tile in _tiles.ToArray())
			{
				HideTile(tile);
			}
		}

		/// <summary>
		/// Hides the tile.
		/// </summary>
		/// <param name="tile">Tile to hide.</param>
		private void HideTile(KeyboardShortcutTile tile)
		{
			tile.IsOpen = false;
			_tiles.Remove(tile);
		}

		/// <summary>
		/// Hides the tile.
		/// </summary>
		/// <param name="shortcut">Shortcut to hide.</param>
		private void HideTile(IKeyboardShortcut shortcut)
		{
			foreach (KeyboardShortcutTile tile in _tiles.ToArray())
			{
				if (tile.ShortcutContent == shortcut.Content)
				{
					HideTile(tile);
					break;
				}
			}
		}

		/// <summary>
		/// Strips the num prefix.
		/// </summary>
		/// <param name="value">Value to strip.</param>
		/// <returns>Processed string.</returns>
		private string StripNumPrefix(string value)
		{
			string result = _numpadRegex.Replace(value, NumpadMatchReplace);
			result = _digitRegex.Replace(result, DigitMatchReplace);
			return result;
		}

		/// <summary>
		/// Numpad match replace.
		/// </summary>
		/// <param name="match">String to match.</param>
		/// <returns>Replacement String.</returns>
		private string NumpadMatchReplace(Match match)
		{
			return match.Value.Replace("NUMPAD", string.Empty);
		}

		/// <summary>
		/// Digit match replace.
		/// </summary>
		/// <param name="match">string to match.</param>
		/// <returns>Replacement string.</returns>
		private string DigitMatchReplace(Match match)
		{
			return match.Value.Replace("D", string.Empty);
		}

		/// <summary>
		/// Determines whether the specified control is a disconneted list view item.
		/// </summary>
		/// <param name="shortcut">Shortcut control to check for disconnection.</param>
		/// <returns>True if the shortcut control has been disconnected; otherwise return false.</returns>
		private bool IsDisconnectedListViewItem(IEquatable<IKeyboardShortcut> shortcut)
		{
			bool result = false;

			if (shortcut != null && shortcut is ShortcutInfo)
			{
				ListViewItem item = (shortcut as ShortcutInfo).Control as ListViewItem;

				if (item != null)
				{
					if (item.DataContext.ToString() == "{DisconnectedItem}")
					{
						result = true;
					}
				}
			}

			return result;
		}
      #endregion
	}
}
