// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): the label editing surface control.
// Drawing and mouse editing of label objects are not rebuilt: the control holds the state its users read.
using System.Windows;
using System.Windows.Controls;
using DYMO.WPFCommon.DataSourceClasses;

namespace DYMO.WPFCommon.Controls
{
    /// <summary>
    /// Editing surface of the current label.
    /// </summary>
    public class LabelEditFrame : Control
    {
        public LabelEditFrame()
        {
            manipulatebounds = Rect.Empty;
            CurrentDataMaplist = new DataMappingListCollection();
        }

        /// <summary>
        /// Bounds, in DIPs relative to the frame, of the objects being moved or resized;
        /// Rect.Empty when nothing is being manipulated.
        /// </summary>
        public Rect manipulatebounds { get; set; }

        /// <summary>
        /// Data mappings the frame shows on the label objects.
        /// </summary>
        public DataMappingListCollection CurrentDataMaplist { get; set; }

        /// <summary>
        /// Refreshes the data watermark drawn over mapped objects; drawing is not rebuilt, so this
        /// does nothing.
        /// </summary>
        public void CheckWartermarkByMapping()
        {
        }
    }
}
