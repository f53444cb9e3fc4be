// Stand-in for the maker's DYMO.DLS.Runtime label engine: paper geometry (in DIPs), the paper tables, margins and label outline commands.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using System.Xml.Linq;
using DYMO.Common;

namespace DYMO.DLS.Runtime
{
    public interface IPaperInfo
    {
        string Name { get; }
    }

    /// <summary>
    /// A die-cut paper: its size and printable area in DIPs, and the feed offset. The sizes are
    /// kept as numbers and made into WPF values when they are read.
    /// </summary>
    public class DieCutPaperInfo : IPaperInfo
    {
        private readonly double _width;
        private readonly double _height;
        private readonly double _printableWidth;
        private readonly double _printableHeight;
        private readonly double _printableX;
        private readonly double _printableY;

        public DieCutPaperInfo(string name, Size size, Size printableSize, Point printableOrigin, double offset, bool isDriverDefined)
            : this(name, size.Width, size.Height, printableSize.Width, printableSize.Height, printableOrigin.X, printableOrigin.Y, offset, isDriverDefined)
        {
        }

        internal DieCutPaperInfo(string name, double width, double height, double printableWidth, double printableHeight,
            double printableX, double printableY, double offset, bool isDriverDefined)
        {
            Name = name;
            _width = width;
            _height = height;
            _printableWidth = printableWidth;
            _printableHeight = printableHeight;
            _printableX = printableX;
            _printableY = printableY;
            Offset = offset;
            IsDriverDefined = isDriverDefined;
        }

        public string Name { get; }

        public Size Size
        {
            get { return new Size(_width, _height); }
        }

        public Size PrintableSize
        {
            get { return new Size(_printableWidth, _printableHeight); }
        }

        public Point PrintableOrigin
        {
            get { return new Point(_printableX, _printableY); }
        }

        public double Offset { get; }

        public bool IsDriverDefined { get; }

        /// <summary>
        /// The paper as a rectangle at the origin.
        /// </summary>
        public Rect Dimensions
        {
            get { return new Rect(0, 0, _width, _height); }
        }

        /// <summary>
        /// The printable area; in landscape the paper is turned, so X and Y swap.
        /// </summary>
        public Rect GetPrintableArea(PaperOrientation orientation)
        {
            if (orientation == PaperOrientation.Landscape)
            {
                return new Rect(_printableY, _printableX, _printableHeight, _printableWidth);
            }
            return new Rect(_printableX, _printableY, _printableWidth, _printableHeight);
        }

        internal XElement ToXml(string name)
        {
            return new XElement(name,
                new XAttribute("Name", Name ?? string.Empty),
                new XAttribute("Width", LabelXml.Format(_width)),
                new XAttribute("Height", LabelXml.Format(_height)),
                new XAttribute("PrintableWidth", LabelXml.Format(_printableWidth)),
                new XAttribute("PrintableHeight", LabelXml.Format(_printableHeight)),
                new XAttribute("PrintableX", LabelXml.Format(_printableX)),
                new XAttribute("PrintableY", LabelXml.Format(_printableY)),
                new XAttribute("Offset", LabelXml.Format(Offset)),
                new XAttribute("IsDriverDefined", IsDriverDefined));
        }

        internal static DieCutPaperInfo FromXml(XElement e)
        {
            return new DieCutPaperInfo((string)e.Attribute("Name"),
                LabelXml.ParseDouble(e.Attribute("Width")), LabelXml.ParseDouble(e.Attribute("Height")),
                LabelXml.ParseDouble(e.Attribute("PrintableWidth")), LabelXml.ParseDouble(e.Attribute("PrintableHeight")),
                LabelXml.ParseDouble(e.Attribute("PrintableX")), LabelXml.ParseDouble(e.Attribute("PrintableY")),
                LabelXml.ParseDouble(e.Attribute("Offset")),
                (bool)e.Attribute("IsDriverDefined"));
        }
    }

    /// <summary>
    /// A continuous tape: its width, printable width, leader and trailer in DIPs, and the feed offset.
    /// </summary>
    public class ContinuousPaperInfo : IPaperInfo
    {
        public ContinuousPaperInfo(string name, double width, double printableWidth, double leader, double trailer, double offset)
        {
            Name = name;
            Width = width;
            PrintableWidth = printableWidth;
            Leader = leader;
            Trailer = trailer;
            Offset = offset;
        }

        public string Name { get; }

        public double Width { get; }

        public double PrintableWidth { get; }

        public double Leader { get; }

        public double Trailer { get; }

        public double Offset { get; }

        internal XElement ToXml(string name)
        {
            return new XElement(name,
                new XAttribute("Name", Name ?? string.Empty),
                new XAttribute("Width", LabelXml.Format(Width)),
                new XAttribute("PrintableWidth", LabelXml.Format(PrintableWidth)),
                new XAttribute("Leader", LabelXml.Format(Leader)),
                new XAttribute("Trailer", LabelXml.Format(Trailer)),
                new XAttribute("Offset", LabelXml.Format(Offset)));
        }

        internal static ContinuousPaperInfo FromXml(XElement e)
        {
            return new ContinuousPaperInfo((string)e.Attribute("Name"),
                LabelXml.ParseDouble(e.Attribute("Width")),
                LabelXml.ParseDouble(e.Attribute("PrintableWidth")),
                LabelXml.ParseDouble(e.Attribute("Leader")),
                LabelXml.ParseDouble(e.Attribute("Trailer")),
                LabelXml.ParseDouble(e.Attribute("Offset")));
        }
    }

    /// <summary>
    /// Papers by printer driver name and paper name; a missing entry reads as null.
    /// </summary>
    public class VirtualPaperTable<T> where T : class, IPaperInfo
    {
        private readonly Dictionary<string, T> _papers = new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);

        public T this[string printerName, string paperName]
        {
            get
            {
                T paper;
                return _papers.TryGetValue(Key(printerName, paperName), out paper) ? paper : null;
            }
            set
            {
                _papers[Key(printerName, paperName)] = value;
            }
        }

        internal T Find(string paperName)
        {
            foreach (KeyValuePair<string, T> entry in _papers)
            {
                if (string.Equals(entry.Value.Name, paperName, StringComparison.OrdinalIgnoreCase))
                {
                    return entry.Value;
                }
            }
            return null;
        }

        private static string Key(string printerName, string paperName)
        {
            return printerName + "\n" + paperName;
        }
    }

    /// <summary>
    /// The paper tables of the printers, filled with the die-cut papers of the paper catalogue;
    /// they hold what is registered in them as well.
    /// </summary>
    public sealed class VirtualPapers
    {
        private VirtualPapers()
        {
            foreach (DZConsumable consumable in PaperCatalog.Consumables)
            {
                var paper = consumable.InternalPaperInfo as DieCutPaperInfo;
                if (paper != null)
                {
                    foreach (string driverName in PaperCatalog.DriversOf(consumable))
                    {
                        DieCutPapers[driverName, paper.Name] = paper;
                    }
                }
            }
        }

        public static VirtualPapers Instance { get; } = new VirtualPapers();

        public VirtualPaperTable<DieCutPaperInfo> DieCutPapers { get; } = new VirtualPaperTable<DieCutPaperInfo>();
    }

    /// <summary>
    /// Margins of a printable area.
    /// </summary>
    public struct Thickness
    {
        public Thickness(double uniformLength)
            : this(uniformLength, uniformLength, uniformLength, uniformLength)
        {
        }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; set; }

        public double Top { get; set; }

        public double Right { get; set; }

        public double Bottom { get; set; }
    }

    /// <summary>
    /// A part of a label's outline drawing.
    /// </summary>
    public interface IDrawCommand
    {
        /// <summary>
        /// The area the command covers, in twips.
        /// </summary>
        Rect Bounds { get; }
    }

    /// <summary>
    /// A rectangle with rounded corners, in twips.
    /// </summary>
    public class RoundRectangleDrawCommand : IDrawCommand
    {
        private readonly double _x;
        private readonly double _y;
        private readonly double _width;
        private readonly double _height;

        public RoundRectangleDrawCommand(double x, double y, double width, double height, double radiusX, double radiusY)
        {
            _x = x;
            _y = y;
            _width = Math.Max(0, width);
            _height = Math.Max(0, height);
            RadiusX = radiusX;
            RadiusY = radiusY;
        }

        public Rect Bounds
        {
            get { return new Rect(_x, _y, _width, _height); }
        }

        public double RadiusX { get; }

        public double RadiusY { get; }
    }

    /// <summary>
    /// An image drawn on the label outline, placed in twips.
    /// </summary>
    public class ImageDrawCommand : IDrawCommand
    {
        public ImageDrawCommand(BitmapSource image, Rect bounds)
        {
            Image = image;
            Bounds = bounds;
        }

        public BitmapSource Image { get; }

        public Rect Bounds { get; }
    }

    public static class Utils
    {
        public static double PointsToDip(double points)
        {
            return points * 96.0 / 72.0;
        }

        public static double DipToPoints(double dips)
        {
            return dips * 72.0 / 96.0;
        }

        /// <summary>
        /// A resource of the label engine (such as Resources/LabelFile.xsd, the schema of its
        /// label files), by relative pack path.
        /// </summary>
        public static StreamResourceInfo GetResourceStream(string relativePath)
        {
            return Application.GetResourceStream(new Uri("/DYMO.DLS.Runtime;component/" + relativePath, UriKind.Relative));
        }
    }
}
