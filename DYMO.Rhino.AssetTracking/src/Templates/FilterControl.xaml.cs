using System.Windows.Controls;

namespace DYMO.Rhino.AssetTracking.Templates
{
    /// <summary>
    /// Filter panel of the template gallery; its bindings come from the template view model set as
    /// DataContext.
    /// </summary>
    public partial class FilterControl : UserControl
    {
        public FilterControl()
        {
            InitializeComponent();
        }
    }
}
