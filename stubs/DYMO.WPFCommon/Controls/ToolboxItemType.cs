// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): kinds of object the editor toolbox creates.
namespace DYMO.WPFCommon.Controls
{
    /// <summary>
    /// Toolbox entries; LabelObjectHelpers.CreateLabelObject builds the matching label object.
    /// </summary>
    public enum ToolboxItemType
    {
        Text,
        TextLabel,
        TextObject
    }
}
