using System.Windows;
using System.Windows.Controls;

namespace DYMO.Rhino.MaterialsManagement.Templates
{
	/// <summary>
	/// Interaction logic for FilterControl.xaml
	/// </summary>
	public partial class FilterControl : UserControl
	{
		/// <summary>
		/// Filter panel whose bindings come from the view model set as DataContext.
		/// </summary>
		public FilterControl()
		{
			this.InitializeComponent();
		}
	}
}
