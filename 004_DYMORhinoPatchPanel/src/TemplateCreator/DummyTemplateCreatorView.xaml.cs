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
        }
    }
}
