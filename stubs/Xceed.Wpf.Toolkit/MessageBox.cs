// Stand-in for Xceed.Wpf.Toolkit's MessageBox, which no registry serves: it hands on to System.Windows.MessageBox.
using System.Windows;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// Shows the native Windows message box; Xceed draws its own styled WPF window.
    /// </summary>
    public static class MessageBox
    {
        public static MessageBoxResult Show(string text)
            => System.Windows.MessageBox.Show(text);

        public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button)
            => owner == null ? System.Windows.MessageBox.Show(text, caption, button) : System.Windows.MessageBox.Show(owner, text, caption, button);

        public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button, MessageBoxImage icon)
            => owner == null ? System.Windows.MessageBox.Show(text, caption, button, icon) : System.Windows.MessageBox.Show(owner, text, caption, button, icon);
    }
}
