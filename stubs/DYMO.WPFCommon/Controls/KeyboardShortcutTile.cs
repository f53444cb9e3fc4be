// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): the key tip shown next to a control.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DYMO.WPFCommon.Controls
{
    /// <summary>
    /// Popup placed on a control that shows the shortcut's key sequence.
    /// </summary>
    public class KeyboardShortcutTile : Popup
    {
        public static readonly DependencyProperty ShortcutContentProperty =
            DependencyProperty.Register("ShortcutContent", typeof(string), typeof(KeyboardShortcutTile), new PropertyMetadata(null, OnShortcutContentChanged));

        public KeyboardShortcutTile()
        {
            Placement = PlacementMode.Bottom;
            AllowsTransparency = true;
            Child = new Border { Child = new TextBlock() };
        }

        public string ShortcutContent
        {
            get { return (string)GetValue(ShortcutContentProperty); }
            set { SetValue(ShortcutContentProperty, value); }
        }

        private static void OnShortcutContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Border border = ((KeyboardShortcutTile)d).Child as Border;
            TextBlock text = border == null ? null : border.Child as TextBlock;
            if (text != null)
            {
                text.Text = (string)e.NewValue;
            }
        }
    }
}
