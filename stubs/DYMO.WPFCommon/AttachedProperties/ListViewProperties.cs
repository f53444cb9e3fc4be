// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): attached properties for list views.
using System.Windows;

namespace DYMO.WPFCommon.AttachedProperties
{
    /// <summary>
    /// IsItemSelected marks a list view item as highlighted, independently of the ListView's own
    /// selection; item styles trigger on it.
    /// </summary>
    public static class ListViewProperties
    {
        public static readonly DependencyProperty IsItemSelectedProperty =
            DependencyProperty.RegisterAttached("IsItemSelected", typeof(bool), typeof(ListViewProperties), new PropertyMetadata(false));

        public static bool GetIsItemSelected(DependencyObject element)
        {
            return (bool)element.GetValue(IsItemSelectedProperty);
        }

        public static void SetIsItemSelected(DependencyObject element, bool value)
        {
            element.SetValue(IsItemSelectedProperty, value);
        }
    }
}
