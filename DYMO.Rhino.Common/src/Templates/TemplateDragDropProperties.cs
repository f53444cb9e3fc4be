using System.Collections.Generic;
using System.Windows.Media;
using DYMO.WPFCommon.AttachedProperties;
using DYMO.WPFCommon.HelperClasses.DragDropHelpers;

namespace DYMO.Rhino.Common.Templates
{
    /// <summary>
    /// Attached properties for dragging and dropping templates.
    /// </summary>
    public class TemplateDragDropProperties : DragDropDataProperties<List<LabelTemplate>>{}

    /// <summary>
    /// This is data that's pushed onto the clipboard during drag-n-drop
    /// </summary>
    public class TemplateDragDropData : IDragDropData<List<LabelTemplate>>
    {
        /// <summary>
        /// Gets or sets the actual data being dragged.
        /// </summary>
        public List<LabelTemplate> Data { get; set; }

        /// <summary>
        /// This is the image that's used to represent the editor's current state.
        /// </summary>
        public ImageSource EditorIcon { get; set; }
    }
}
