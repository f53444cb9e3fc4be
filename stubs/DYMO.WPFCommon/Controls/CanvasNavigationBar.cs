// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): zoom/scroll host around the label editor.
using System.Windows;
using System.Windows.Controls;

namespace DYMO.WPFCommon.Controls
{
    /// <summary>
    /// Content host that zooms the element named by ZoomTarget. Zooming itself is not rebuilt.
    /// </summary>
    public class CanvasNavigationBar : ContentControl
    {
        public static readonly DependencyProperty ZoomTargetProperty =
            DependencyProperty.Register("ZoomTarget", typeof(string), typeof(CanvasNavigationBar), new PropertyMetadata(null));

        /// <summary>
        /// Name of the descendant element that is zoomed.
        /// </summary>
        public string ZoomTarget
        {
            get { return (string)GetValue(ZoomTargetProperty); }
            set { SetValue(ZoomTargetProperty, value); }
        }
    }
}
