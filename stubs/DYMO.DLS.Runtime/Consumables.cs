// Stand-in for the maker's DYMO.DLS.Runtime label engine: consumables (label cassettes, tapes, sheets) that hold the values they are given; PaperCatalog makes those the printers take.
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
    /// Values common to all consumables, set by whoever builds the catalogue. Sizes are kept as
    /// numbers, so a consumable can be made and compared without the desktop runtime; the WPF
    /// values (Size, colours, brushes) are made when they are read.
    /// </summary>
    public abstract class Consumable : IConsumable
    {
        private double _width;
        private double _height;
        private LabelColors _colors;
        private Brush _highlightBrush;
        private Brush _warningLineBrush;

        public string SKU { get; set; }

        public string LabelID { get; set; }

        public string DisplayName { get; set; }

        public EConsumableType ConsumableType { get; set; }

        public ELabelLayoutType LabelLayoutType { get; set; }

        public bool IsDieCut { get; set; }

        /// <summary>
        /// Text and label colours as #RRGGBB, from which Colors is made when it was not set.
        /// </summary>
        internal string ForegroundColorText { get; set; }

        internal string BackgroundColorText { get; set; }

        public LabelColors Colors
        {
            get { return _colors ?? (ForegroundColorText == null ? null : _colors = MakeColors()); }
            set { _colors = value; }
        }

        public Size Dimensions
        {
            get { return new Size(_width, _height); }
            set { SetDimensions(value.Width, value.Height); }
        }

        public IPaperInfo InternalPaperInfo { get; set; }

        public LabelInfo LabelInfo { get; set; }

        public double TapeWidth { get; set; }

        public ELabelWidth LabelWidth { get; set; }

        public PaperOrientation DefaultOrientation { get; set; }

        /// <summary>
        /// By default the label colour, the colour a highlighted area of the label is shown in.
        /// </summary>
        public Brush HighlightBrush
        {
            get { return _highlightBrush ?? (BackgroundColorText == null ? null : _highlightBrush = MakeBrush(BackgroundColorText)); }
            set { _highlightBrush = value; }
        }

        /// <summary>
        /// By default the text colour, the colour of the lines that mark the printable area.
        /// </summary>
        public Brush WarningLineBrush
        {
            get { return _warningLineBrush ?? (ForegroundColorText == null ? null : _warningLineBrush = MakeBrush(ForegroundColorText)); }
            set { _warningLineBrush = value; }
        }

        /// <summary>
        /// The label size in twips.
        /// </summary>
        internal void SetDimensions(double width, double height)
        {
            _width = width;
            _height = height;
        }

        public override string ToString()
        {
            return DisplayName ?? SKU ?? base.ToString();
        }

        private LabelColors MakeColors()
        {
            return new LabelColors
            {
                ForegroundColor = LabelXml.ParseColor(ForegroundColorText),
                BackgroundColor = LabelXml.ParseColor(BackgroundColorText ?? "#FFFFFF")
            };
        }

        private static Brush MakeBrush(string color)
        {
            var brush = new SolidColorBrush(LabelXml.ParseColor(color));
            brush.Freeze();
            return brush;
        }
    }

    /// <summary>
    /// A label cassette or tape of the label printers.
    /// </summary>
    public class DZConsumable : Consumable, IDZConsumable
    {
        private double _imageX;
        private double _imageY;

        public double CassetteWidth { get; set; }

        public double TapeWidthPixels { get; set; }

        /// <summary>
        /// The picture of the cassette; none is drawn here.
        /// </summary>
        public ImageSource LabelImageSource { get; set; }

        public Point LabelImageOrigin
        {
            get { return new Point(_imageX, _imageY); }
            set
            {
                _imageX = value.X;
                _imageY = value.Y;
            }
        }
    }

    /// <summary>
    /// A sheet of labels.
    /// </summary>
    public class SheetConsumable : Consumable, ISheetConsumable
    {
    }
}
