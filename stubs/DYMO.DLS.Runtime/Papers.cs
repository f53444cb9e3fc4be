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
    /// A die-cut paper: its size and printable area in DIPs, and the feed offset.
    /// </summary>
    public class DieCutPaperInfo : IPaperInfo
    {
        public DieCutPaperInfo(string name, Size size, Size printableSize, Point printableOrigin, double offset, bool isDriverDefined)
        {
            Name = name;
            Size = size;
            PrintableSize = printableSize;
            PrintableOrigin = printableOrigin;
            Offset = offset;
            IsDriverDefined = isDriverDefined;
        }

        public string Name { get; }

        public Size Size { get; }

        public Size PrintableSize { get; }

        public Point PrintableOrigin { get; }

        public double Offset { get; }

        public bool IsDriverDefined { get; }

        /// <summary>
        /// The paper as a rectangle at the origin.
        /// </summary>
        public Rect Dimensions
        {
            get { return new Rect(new Point(0, 0), Size); }
        }

        /// <summary>
        /// The printable area; in landscape the paper is turned, so X and Y swap.
        /// </summary>
        public Rect GetPrintableArea(PaperOrientation orientation)
        {
            if (orientation == PaperOrientation.Landscape)
            {
                return new Rect(PrintableOrigin.Y, PrintableOrigin.X, PrintableSize.Height, PrintableSize.Width);
            }
            return new Rect(PrintableOrigin, PrintableSize);
        }

        internal XElement ToXml(string name)
        {
            return new XElement(name,
                new XAttribute("Name", Name ?? string.Empty),
                new XAttribute("Width", LabelXml.Format(Size.Width)),
                new XAttribute("Height", LabelXml.Format(Size.Height)),
                new XAttribute("PrintableWidth", LabelXml.Format(PrintableSize.Width)),
                new XAttribute("PrintableHeight", LabelXml.Format(PrintableSize.Height)),
                new XAttribute("PrintableX", LabelXml.Format(PrintableOrigin.X)),
                new XAttribute("PrintableY", LabelXml.Format(PrintableOrigin.Y)),
                new XAttribute("Offset", LabelXml.Format(Offset)),
                new XAttribute("IsDriverDefined", IsDriverDefined));
        }

        internal static DieCutPaperInfo FromXml(XElement e)
        {
            return new DieCutPaperInfo((string)e.Attribute("Name"),
                new Size(LabelXml.ParseDouble(e.Attribute("Width")), LabelXml.ParseDouble(e.Attribute("Height"))),
                new Size(LabelXml.ParseDouble(e.Attribute("PrintableWidth")), LabelXml.ParseDouble(e.Attribute("PrintableHeight"))),
                new Point(LabelXml.ParseDouble(e.Attribute("PrintableX")), LabelXml.ParseDouble(e.Attribute("PrintableY"))),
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
    /// The paper tables of the printers. They start empty and hold what is registered in them.
    /// </summary>
    public sealed class VirtualPapers
    {
        private VirtualPapers()
        {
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
        public RoundRectangleDrawCommand(double x, double y, double width, double height, double radiusX, double radiusY)
        {
            Bounds = new Rect(x, y, Math.Max(0, width), Math.Max(0, height));
            RadiusX = radiusX;
            RadiusY = radiusY;
        }

        public Rect Bounds { get; }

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
