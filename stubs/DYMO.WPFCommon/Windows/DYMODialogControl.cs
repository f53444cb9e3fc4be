// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): message content of the dialog window.
using System.Windows;
using System.Windows.Controls;

namespace DYMO.WPFCommon.Windows
{
    /// <summary>
    /// Shows a message with the buttons of a MessageBoxButton value; the pressed button is kept in
    /// Result and closes the hosting window.
    /// </summary>
    public class DYMODialogControl : UserControl
    {
        public DYMODialogControl(DYMODialogType type, MessageBoxButton button, string message)
        {
            // The type picks the icon of the message; icons are not drawn here.
            Result = button == MessageBoxButton.YesNo ? MessageBoxResult.No
                : button == MessageBoxButton.OK ? MessageBoxResult.OK
                : MessageBoxResult.Cancel;

            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, MaxWidth = 400 });
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            switch (button)
            {
                case MessageBoxButton.OK:
                    AddButton(buttons, "OK", MessageBoxResult.OK);
                    break;
                case MessageBoxButton.OKCancel:
                    AddButton(buttons, "OK", MessageBoxResult.OK);
                    AddButton(buttons, "Cancel", MessageBoxResult.Cancel);
                    break;
                case MessageBoxButton.YesNo:
                    AddButton(buttons, "Yes", MessageBoxResult.Yes);
                    AddButton(buttons, "No", MessageBoxResult.No);
                    break;
                default:
                    AddButton(buttons, "Yes", MessageBoxResult.Yes);
                    AddButton(buttons, "No", MessageBoxResult.No);
                    AddButton(buttons, "Cancel", MessageBoxResult.Cancel);
                    break;
            }
            panel.Children.Add(buttons);
            Content = panel;
        }

        /// <summary>
        /// The pressed button; before any press it is No for YesNo, OK for OK and Cancel otherwise.
        /// </summary>
        public MessageBoxResult Result { get; private set; }

        private void AddButton(Panel panel, string caption, MessageBoxResult result)
        {
            Button b = new Button { Content = caption, MinWidth = 75, Margin = new Thickness(5, 10, 0, 0) };
            b.Click += (s, e) =>
            {
                Result = result;
                Window window = Window.GetWindow(this);
                if (window != null)
                {
                    window.Close();
                }
            };
            panel.Children.Add(b);
        }
    }
}
