using System.Windows.Controls;
using System.Windows.Media;

namespace DYMO.Rhino.AssetTracking.Templates
{
	/// <summary>
	/// The asset templates of the home page; the template view model set as DataContext gives the
	/// list and takes the selection.
	/// </summary>
    public partial class DisplayTemplate : UserControl
    {
        public DisplayTemplate(ImageSource editorIcon)
        {
            InitializeComponent();
            EditorIcon = editorIcon;
        }

        public ImageSource EditorIcon { get; }
    }
}
