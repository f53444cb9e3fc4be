// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): read-only label preview control.
using System.Windows.Controls;

namespace DYMO.WPFCommon.Controls
{
    /// <summary>
    /// Label preview placed by the template creator windows; rendering is not rebuilt, so the
    /// control draws nothing.
    /// </summary>
    public class LabelViewerControl : Control
    {
    }
}
