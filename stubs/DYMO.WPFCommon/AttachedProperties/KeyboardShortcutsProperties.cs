// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): attached keyboard shortcut of an element.
using System.Windows;
using DYMO.WPFCommon.KeyboardShortcuts;

namespace DYMO.WPFCommon.AttachedProperties
{
    /// <summary>
    /// Info attaches a ShortcutInfo to an element; setting it makes that element the shortcut's
    /// Control.
    /// </summary>
    public static class KeyboardShortcutsProperties
    {
        public static readonly DependencyProperty InfoProperty =
            DependencyProperty.RegisterAttached("Info", typeof(ShortcutInfo), typeof(KeyboardShortcutsProperties), new PropertyMetadata(null, OnInfoChanged));

        public static ShortcutInfo GetInfo(FrameworkElement element)
        {
            return element == null ? null : (ShortcutInfo)element.GetValue(InfoProperty);
        }

        public static void SetInfo(FrameworkElement element, ShortcutInfo value)
        {
            element.SetValue(InfoProperty, value);
        }

        private static void OnInfoChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ShortcutInfo info = e.NewValue as ShortcutInfo;
            if (info != null && info.Control == null)
            {
                info.Control = d as FrameworkElement;
            }
        }
    }
}
