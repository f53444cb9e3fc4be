// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): payload contracts for drag and drop.
using System.Windows;
using System.Windows.Media;

namespace DYMO.WPFCommon.HelperClasses.DragDropHelpers
{
    /// <summary>
    /// Data carried by a drag operation, with the icon shown while dragging.
    /// </summary>
    public interface IDragDropData<T>
    {
        T Data { get; set; }

        ImageSource EditorIcon { get; set; }
    }

    /// <summary>
    /// Implemented by a drag source: builds the payload when a drag starts on source.
    /// </summary>
    public interface ISetDragData<T>
    {
        IDragDropData<T> SetDragData(UIElement source);
    }
}
