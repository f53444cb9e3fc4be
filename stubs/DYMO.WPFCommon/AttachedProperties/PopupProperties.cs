// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): attached properties for popups.
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace DYMO.WPFCommon.AttachedProperties
{
    /// <summary>
    /// CloseOnEsc closes a Popup when Escape is pressed inside it.
    /// </summary>
    public static class PopupProperties
    {
        public static readonly DependencyProperty CloseOnEscProperty =
            DependencyProperty.RegisterAttached("CloseOnEsc", typeof(bool), typeof(PopupProperties), new PropertyMetadata(false, OnCloseOnEscChanged));

        public static bool GetCloseOnEsc(DependencyObject element)
        {
            return (bool)element.GetValue(CloseOnEscProperty);
        }

        public static void SetCloseOnEsc(DependencyObject element, bool value)
        {
            element.SetValue(CloseOnEscProperty, value);
        }

        private static void OnCloseOnEscChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Popup popup = d as Popup;
            if (popup == null)
            {
                return;
            }
            popup.PreviewKeyDown -= Popup_PreviewKeyDown;
            if ((bool)e.NewValue)
            {
                popup.PreviewKeyDown += Popup_PreviewKeyDown;
            }
        }

        private static void Popup_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                ((Popup)sender).IsOpen = false;
                e.Handled = true;
            }
        }
    }
}
