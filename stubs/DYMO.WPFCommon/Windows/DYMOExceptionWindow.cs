// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): window that shows an exception.
using System.Windows;
using System.Windows.Controls;

namespace DYMO.WPFCommon.Windows
{
    /// <summary>
    /// Shows ExceptionTitle above ExceptionMessage (the full exception text) in a read-only box.
    /// </summary>
    public class DYMOExceptionWindow : Window
    {
        private readonly TextBlock _title = new TextBlock { FontWeight = FontWeights.Bold, Margin = new Thickness(10), TextWrapping = TextWrapping.Wrap };
        private readonly TextBox _message = new TextBox { IsReadOnly = true, Margin = new Thickness(10, 0, 10, 10), VerticalScrollBarVisibility = ScrollBarVisibility.Auto, TextWrapping = TextWrapping.Wrap };

        public DYMOExceptionWindow()
        {
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(_title, Dock.Top);
            panel.Children.Add(_title);
            panel.Children.Add(_message);
            Content = panel;
        }

        public string ExceptionTitle
        {
            get { return _title.Text; }
            set { _title.Text = value; }
        }

        public string ExceptionMessage
        {
            get { return _message.Text; }
            set { _message.Text = value; }
        }
    }
}
