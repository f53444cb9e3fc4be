// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): the application's dialog window.
// No styled chrome: the window shows its Content; action and cancel buttons are not drawn.
using System;
using System.Windows;
using System.Windows.Input;
using DYMO.WPFCommon.MVVM;

namespace DYMO.WPFCommon.Windows
{
    /// <summary>
    /// Dialog host with action/cancel captions, an optional "learn more" link and close commands.
    /// </summary>
    public class DYMODialogWindow : Window
    {
        public static readonly DependencyProperty ActionNameProperty =
            DependencyProperty.Register("ActionName", typeof(string), typeof(DYMODialogWindow), new PropertyMetadata(null));

        public static readonly DependencyProperty CancelNameProperty =
            DependencyProperty.Register("CancelName", typeof(string), typeof(DYMODialogWindow), new PropertyMetadata(null));

        public DYMODialogWindow()
        {
            ShowActionButtons = true;
            CloseCommand = new DelegateCommand(() => CloseWith(false));
            ExternalCloseCommand = new DelegateCommand<object>(p => CloseWith(p as bool?));
        }

        public string ActionName
        {
            get { return (string)GetValue(ActionNameProperty); }
            set { SetValue(ActionNameProperty, value); }
        }

        public string CancelName
        {
            get { return (string)GetValue(CancelNameProperty); }
            set { SetValue(CancelNameProperty, value); }
        }

        public bool ShowActionButtons { get; set; }

        public string LearnMoreLink { get; set; }

        /// <summary>Run when the user closes the dialog; by default it closes with result false.</summary>
        public ICommand CloseCommand { get; set; }

        /// <summary>Asked whether the action can run.</summary>
        public Func<bool> CanExecuteFunc { get; set; }

        /// <summary>Lets the content close the dialog; a bool parameter becomes the dialog result.</summary>
        public ICommand ExternalCloseCommand { get; private set; }

        private void CloseWith(bool? result)
        {
            // DialogResult can only be set on a window shown with ShowDialog.
            try
            {
                DialogResult = result;
            }
            catch (InvalidOperationException)
            {
                Close();
            }
        }
    }
}
