// Stand-in for the maker's DYMO.DLS.Runtime label engine: consumables (label cassettes, tapes, sheets) that hold the values they are given.
using System.Windows;
using System.Windows.Media;
using DYMO.Common;

namespace DYMO.DLS.Runtime
{
    public interface IConsumable
    {
        string SKU { get; }

        string LabelID { get; }

        string DisplayName { get; }

        EConsumableType ConsumableType { get; }

        ELabelLayoutType LabelLayoutType { get; }

        bool IsDieCut { get; }

        LabelColors Colors { get; }

        /// <summary>
        /// Size of the label, in twips.
        /// </summary>
        Size Dimensions { get; }

        IPaperInfo InternalPaperInfo { get; }

        LabelInfo LabelInfo { get; }

        /// <summary>
        /// Width of the tape, in twips.
        /// </summary>
        double TapeWidth { get; }

        ELabelWidth LabelWidth { get; }

        PaperOrientation DefaultOrientation { get; }

        Brush HighlightBrush { get; }

        Brush WarningLineBrush { get; }
    }

    public interface IDZConsumable : IConsumable
    {
        /// <summary>
        /// Width of the cassette, in twips.
        /// </summary>
        double CassetteWidth { get; }

        /// <summary>
        /// Width of the tape, in DIPs.
        /// </summary>
        double TapeWidthPixels { get; }

        ImageSource LabelImageSource { get; }

        Point LabelImageOrigin { get; }
    }

    public interface ISheetConsumable : IConsumable
    {
    }

    /// <summary>
    /// Values common to all consumables, set by whoever builds the catalogue.
    /// </summary>
    public abstract class Consumable : IConsumable
    {
        public string SKU { get; set; }

        public string LabelID { get; set; }

        public string DisplayName { get; set; }

        public EConsumableType ConsumableType { get; set; }

        public ELabelLayoutType LabelLayoutType { get; set; }

        public bool IsDieCut { get; set; }

        public LabelColors Colors { get; set; }

        public Size Dimensions { get; set; }

        public IPaperInfo InternalPaperInfo { get; set; }

        public LabelInfo LabelInfo { get; set; }

        public double TapeWidth { get; set; }

        public ELabelWidth LabelWidth { get; set; }

        public PaperOrientation DefaultOrientation { get; set; }

        public Brush HighlightBrush { get; set; }

        public Brush WarningLineBrush { get; set; }

        public override string ToString()
        {
            return DisplayName ?? SKU ?? base.ToString();
        }
    }

    /// <summary>
    /// A label cassette or tape of the label printers.
    /// </summary>
    public class DZConsumable : Consumable, IDZConsumable
    {
        public double CassetteWidth { get; set; }

        public double TapeWidthPixels { get; set; }

        public ImageSource LabelImageSource { get; set; }

        public Point LabelImageOrigin { get; set; }
    }

    /// <summary>
    /// A sheet of labels.
    /// </summary>
    public class SheetConsumable : Consumable, ISheetConsumable
    {
    }
}
