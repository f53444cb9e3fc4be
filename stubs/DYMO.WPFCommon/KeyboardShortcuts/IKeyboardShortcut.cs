// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): keyboard shortcut (key tip) contract.
using System.Windows;
using System.Windows.Input;
using DYMO.Common;

namespace DYMO.WPFCommon.KeyboardShortcuts
{
    /// <summary>
    /// A key sequence (Content) bound to a control and the command run when it is typed.
    /// </summary>
    public interface IKeyboardShortcut
    {
        /// <summary>The key sequence, e.g. "P" or "F1".</summary>
        string Content { get; }

        ICommand Command { get; }

        FrameworkElement Control { get; }

        bool HideTilesAfterCommand { get; }

        /// <summary>While set, only tiles of controls under the element of this name are shown.</summary>
        bool ShowOnlyMyTiles { get; }

        string LimitTilesToChildrenOf { get; }

        string LimitTilesToChildrenOfAnother { get; }

        /// <summary>The shortcut is unregistered when this object is disposed.</summary>
        IEventedDisposable UnRegisterOnDispose { get; }

        IKeyboardShortcut Clone();
    }
}
