/*
 * Registers keyboard shortcuts and toggles their state for a given WPF window.
 */
using System.Windows;
using DYMO.WPFCommon.KeyboardShortcuts;

namespace DYMO.Rhino.Common.Interfaces.Services
{
    public interface IKeyboardShortcutService
    {
        #region Public Methods

        void ToggleState(Window window);
        void RegisterShortcut(IKeyboardShortcut shortcut);

        #endregion Public Methods
    }
}
