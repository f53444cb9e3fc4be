// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): model of the sheet label viewer.
// The sheet drawing is not rebuilt; these types hold what the sheet editor reads and writes.
using System.Data;
using System.Windows;
using DYMO.DLS.Runtime;
using DYMO.WPFCommon.DataSourceClasses;

namespace DYMO.WPFCommon.Controls.SheetLabelViewerControl
{
    /// <summary>
    /// The sheet the labels are printed on, taken from a sheet consumable.
    /// </summary>
    public class SheetInfo
    {
        public SheetInfo(ISheetConsumable consumable)
        {
            Consumable = consumable;
        }

        public ISheetConsumable Consumable { get; private set; }
    }

    /// <summary>
    /// One sticker of a sheet: where it sits and which data row it shows.
    /// </summary>
    public class StickerInfo
    {
        /// <summary>False for stickers outside the printable sheet.</summary>
        public bool IsOnSheet { get; set; }

        /// <summary>
        /// Index of the data row shown; a negative value -n stands for row n, which does not
        /// exist yet.
        /// </summary>
        public int DataRowNumber { get; set; }

        /// <summary>Top-left corner of the sticker on the sheet canvas, in DIPs.</summary>
        public Point Location { get; set; }

        /// <summary>Offset of the label contents inside the sticker, in DIPs.</summary>
        public Point LabelContentsOffset { get; set; }
    }

    /// <summary>
    /// Shared state of the sheet viewer: the label, its mappings and the data rows.
    /// </summary>
    public class SheetLabelMediator
    {
        private static readonly SheetLabelMediator _instance = new SheetLabelMediator();

        private SheetLabelMediator()
        {
        }

        public static SheetLabelMediator Instance
        {
            get { return _instance; }
        }

        public Label Label { get; set; }

        public DataMappingListCollection DataMappings { get; set; }

        public DataTable DataTable { get; set; }
    }
}
