// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): drag-and-drop attached properties.
namespace DYMO.WPFCommon.AttachedProperties
{
    /// <summary>
    /// Base of the attached-property holders for dragging data of type T; the callers only derive
    /// from it.
    /// </summary>
    public class DragDropDataProperties<T>
    {
    }
}
