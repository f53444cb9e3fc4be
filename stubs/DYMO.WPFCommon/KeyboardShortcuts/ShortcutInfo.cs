// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): a keyboard shortcut attached to a control.
using System;
using System.Windows;
using System.Windows.Input;
using DYMO.Common;

namespace DYMO.WPFCommon.KeyboardShortcuts
{
    /// <summary>
    /// Plain IKeyboardShortcut; two infos are equal when they have the same content and control.
    /// </summary>
    public class ShortcutInfo : IKeyboardShortcut, IEquatable<IKeyboardShortcut>
    {
        public string Content { get; set; }

        public ICommand Command { get; set; }

        public FrameworkElement Control { get; set; }

        public bool HideTilesAfterCommand { get; set; }

        public bool ShowOnlyMyTiles { get; set; }

        public string LimitTilesToChildrenOf { get; set; }

        public string LimitTilesToChildrenOfAnother { get; set; }

        public IEventedDisposable UnRegisterOnDispose { get; set; }

        public IKeyboardShortcut Clone()
        {
            return (ShortcutInfo)MemberwiseClone();
        }

        public bool Equals(IKeyboardShortcut other)
        {
            return other != null && other.Content == Content && Equals(other.Control, Control);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as IKeyboardShortcut);
        }

        public override int GetHashCode()
        {
            return (Content ?? string.Empty).GetHashCode();
        }
    }
}
