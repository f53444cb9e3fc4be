// Stand-in for the maker's DYMO.DLS.Runtime label engine: printers and print jobs. A printer keeps the jobs it is handed; nothing is sent to a device. A label printer takes the papers the paper catalogue lists for its driver.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using DYMO.Common;
using DYMO.Common.PrinterSupport;
using DYMO.Common.PrinterSupport.Interfaces;
using DYMO.DLS.Runtime.PrinterSupport;
using DYMO.Managed;

namespace DYMO.DLS.Runtime
{
    public interface IDYMOPrinter
    {
        string Name { get; }

        string DriverName { get; }

        bool IsConnected { get; }

        /// <summary>
        /// True for a placeholder that stands for no installed printer.
        /// </summary>
        bool IsDummy { get; }

        bool IsAutoCutSupported { get; }

        /// <summary>
        /// The print head's resolution.
        /// </summary>
        Resolution Resolution { get; }

        /// <summary>
        /// Takes a print job; PrintJob.Print hands itself here.
        /// </summary>
        void Print(PrintJob job);
    }

    public interface IDYMODZPrinter : IDYMOPrinter
    {
        PrinterPapers<DZConsumable> CompatiblePapers { get; }
    }

    public interface IDYMOTapePrinter : IDYMOPrinter
    {
    }

    public interface ISheetPrinter : IDYMOPrinter
    {
    }

    /// <summary>
    /// The papers a printer takes.
    /// </summary>
    public class PrinterPapers<T> : ObservableCollection<T>
    {
        public PrinterPapers()
        {
        }

        public PrinterPapers(IEnumerable<T> papers)
            : base(papers)
        {
        }
    }

    /// <summary>
    /// Base of the printer stand-ins: it keeps every job it is handed, in order.
    /// </summary>
    public abstract class PrinterBase : IDYMOPrinter
    {
        private readonly List<PrintJob> _printedJobs = new List<PrintJob>();

        protected PrinterBase(string name, string driverName, bool isDummy, Resolution resolution)
        {
            Name = name;
            DriverName = driverName;
            IsDummy = isDummy;
            Resolution = resolution;
        }

        public string Name { get; }

        public string DriverName { get; }

        public bool IsConnected
        {
            get { return !IsDummy; }
        }

        public bool IsDummy { get; }

        public bool IsAutoCutSupported { get; set; }

        public Resolution Resolution { get; }

        public IReadOnlyList<PrintJob> PrintedJobs
        {
            get { return _printedJobs; }
        }

        public void Print(PrintJob job)
        {
            _printedJobs.Add(job);
        }
    }

    /// <summary>
    /// A label printer of the XTL kind, printing at 300 dpi.
    /// </summary>
    public class DZPrinter : PrinterBase, IDYMODZPrinter
    {
        internal DZPrinter(string name, string driverName, bool isDummy)
            : base(name, driverName, isDummy, new Resolution(300, 300))
        {
            CompatiblePapers = new PrinterPapers<DZConsumable>(PaperCatalog.PapersOf(driverName));
        }

        /// <summary>
        /// The papers of the catalogue that the printer's driver takes, and any put in it.
        /// </summary>
        public PrinterPapers<DZConsumable> CompatiblePapers { get; }

        public static DZPrinter CreateDummyPrinter(string name, string driverName)
        {
            return new DZPrinter(name, driverName, true);
        }
    }

    /// <summary>
    /// A tape printer, printing at 180 dpi.
    /// </summary>
    public class TapePrinter : PrinterBase, IDYMOTapePrinter
    {
        internal TapePrinter(string name, string driverName, bool isDummy)
            : base(name, driverName, isDummy, new Resolution(180, 180))
        {
        }

        public static TapePrinter CreateDummyPrinter(string name, string driverName)
        {
            return new TapePrinter(name, driverName, true);
        }
    }

    /// <summary>
    /// A text record of a print job's data set.
    /// </summary>
    public interface ITextRecord
    {
    }

    /// <summary>
    /// Settings of one print of a label on a label printer. The flow direction is kept as its
    /// number, so print settings can be held without the desktop runtime.
    /// </summary>
    public class DZPrintParams
    {
        private readonly int _flowDirection;

        /// <param name="tapeCutMode">Whether the tape is cut after each label.</param>
        public DZPrintParams(string fileName, int copies, IEnumerable<ITextRecord> textSet, string jobDescription,
            FlowDirection flowDirection, TapeAlignment tapeAlignment, TapeCutMode tapeCutMode, TapeCasetteColor tapeCasetteColor,
            bool isLeaderMatchTrailer, bool isContentMirrored)
        {
            FileName = fileName;
            Copies = copies;
            TextSet = textSet;
            JobDescription = jobDescription;
            _flowDirection = (int)flowDirection;
            TapeAlignment = tapeAlignment;
            TapeCutMode = tapeCutMode;
            TapeCasetteColor = tapeCasetteColor;
            IsLeaderMatchTrailer = isLeaderMatchTrailer;
            IsContentMirrored = isContentMirrored;
        }

        public string FileName { get; }

        public int Copies { get; }

        public IEnumerable<ITextRecord> TextSet { get; }

        public string JobDescription { get; }

        public FlowDirection FlowDirection
        {
            get { return (FlowDirection)_flowDirection; }
        }

        public TapeAlignment TapeAlignment { get; }

        public TapeCutMode TapeCutMode { get; }

        public TapeCasetteColor TapeCasetteColor { get; }

        public bool IsLeaderMatchTrailer { get; }

        public bool IsContentMirrored { get; }
    }

    /// <summary>
    /// Labels to print, each with its settings, handed to the printer by Print.
    /// </summary>
    public class PrintJob
    {
        private readonly List<KeyValuePair<Label, DZPrintParams>> _pages = new List<KeyValuePair<Label, DZPrintParams>>();

        public PrintJob(IDYMOPrinter printer)
        {
            Printer = printer;
        }

        public IDYMOPrinter Printer { get; }

        public IReadOnlyList<KeyValuePair<Label, DZPrintParams>> Pages
        {
            get { return _pages; }
        }

        public void Add(Label label, DZPrintParams printParams)
        {
            _pages.Add(new KeyValuePair<Label, DZPrintParams>(label, printParams));
        }

        public void Print()
        {
            Printer.Print(this);
        }
    }

    /// <summary>
    /// The label printers known to the engine, as seen among the host's printers.
    /// </summary>
    public class DZPrinters
    {
        /// <summary>
        /// A monitor that watches the host's installed printers.
        /// </summary>
        public ISpoolerMonitorGateway CreateSpoolerMonitor()
        {
            return new SpoolerMonitor(PrintingSupportGateway.GetPrinters);
        }

        /// <summary>
        /// True when the printer's driver is one of the label printer drivers.
        /// </summary>
        public bool DoesPrinterMatchCategories(InstalledPrinter printer)
        {
            return Family(printer) != null;
        }

        /// <summary>
        /// The engine's printer for an installed label printer, of its driver's family; null for
        /// any other printer.
        /// </summary>
        public IDYMOPrinter GetPrinter(InstalledPrinter printer)
        {
            switch (Family(printer))
            {
                case "XTL":
                    return new DZPrinter(printer.Name, printer.DriverName, false);
                case "LabelWriter":
                    return new DYMO.DLS.Common.LabelWriterPrinter(printer.Name, printer.DriverName, false);
                case "Rhino":
                    return new TapePrinter(printer.Name, printer.DriverName, false);
                default:
                    return null;
            }
        }

        private static string Family(InstalledPrinter printer)
        {
            string driver = printer.DriverName ?? string.Empty;
            string family;
            if (PrinterInfoDictionary.Instance.TryGetValue(driver, out family))
            {
                return family;
            }
            return PrinterInfoDictionary.Instance
                .Where(entry => driver.IndexOf(entry.Key, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(entry => entry.Value)
                .FirstOrDefault();
        }
    }
}

namespace DYMO.DLS.Runtime.PrinterSupport
{
    /// <summary>
    /// Driver names of the label printers the suite supports, with their printer family.
    /// </summary>
    public sealed class PrinterInfoDictionary : Dictionary<string, string>
    {
        private PrinterInfoDictionary()
            : base(StringComparer.OrdinalIgnoreCase)
        {
            Add("DYMO XTL 500", "XTL");
            Add("DYMO XTL 300", "XTL");
            Add("DYMO LabelWriter 4XL", "LabelWriter");
            Add("RHINO 6000", "Rhino");
            Add("RHINO 6000+", "Rhino");
        }

        public static PrinterInfoDictionary Instance { get; } = new PrinterInfoDictionary();
    }
}

namespace DYMO.DLS.Common
{
    using DYMO.DLS.Runtime;

    public interface IDYMOLabelWriterPrinter : IDYMOPrinter
    {
    }

    /// <summary>
    /// A roll label printer, printing at 300 by 600 dpi.
    /// </summary>
    public class LabelWriterPrinter : PrinterBase, IDYMOLabelWriterPrinter
    {
        internal LabelWriterPrinter(string name, string driverName, bool isDummy)
            : base(name, driverName, isDummy, new Resolution(300, 600))
        {
        }

        public static LabelWriterPrinter CreateDummyPrinter(string name, string driverName)
        {
            return new LabelWriterPrinter(name, driverName, true);
        }
    }
}

namespace DYMO.DLS
{
    /// <summary>
    /// Keeps the namespace present for callers that import it; it holds nothing they use.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace DYMO.DLS.Runtime
{
    /// <summary>
    /// Print resolution, in dots per inch.
    /// </summary>
    public class Resolution
    {
        public Resolution(double horizontalDpi, double verticalDpi)
        {
            HorizontalDpi = horizontalDpi;
            VerticalDpi = verticalDpi;
        }

        public double HorizontalDpi { get; }

        public double VerticalDpi { get; }
    }
}
