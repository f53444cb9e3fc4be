// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): selections shown by the label edit frame.
using System.Collections.ObjectModel;
using DYMO.DLS.Runtime;

namespace DYMO.WPFCommon.Controls
{
    /// <summary>
    /// The label objects currently selected in the edit frame.
    /// </summary>
    public class SelectedObjectInfoCollection : ObservableCollection<LabelObject>
    {
    }

    /// <summary>
    /// The text objects whose text is currently selected in the edit frame.
    /// </summary>
    public class SelectedTextInfoCollection : ObservableCollection<TextObject>
    {
    }
}
