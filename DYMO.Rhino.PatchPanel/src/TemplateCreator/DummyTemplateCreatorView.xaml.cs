using System.Windows;


namespace DYMO.Rhino.PatchPanel.TemplateCreator
{
    /// <summary>
    /// Interaction logic for DummyTemplateCreatorView.xaml
    /// </summary>
    public partial class DummyTemplateCreatorView : Window
    {
        /// <summary>
        /// The window's markup has no content of its own.
        /// </summary>
        public DummyTemplateCreatorView()
        {
            InitializeComponent();

            // The window shows its view-model through the DataTemplate of the editor's view
            // dictionary, and closes with the outcome the view-model's save reports.
            var viewModel = new DummyTemplateCreatorViewModel();
            DataContext = viewModel;
            Content = viewModel;
            viewModel.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "DialogResult")
                {
                    DialogResult = viewModel.DialogResult;
                }
            };
        }
    }
}
