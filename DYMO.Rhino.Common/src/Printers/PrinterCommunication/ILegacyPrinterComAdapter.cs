using System.Collections.Generic;
using DYMO.Printer.Communication.Base.FileSystem;
using DYMO.Rhino.Common.Events;

namespace DYMO.Rhino.Common.Printers.PrinterCommunication
{
    /// <summary>
    /// The printer's memory as the application sees it: the files in its job, image and template
    /// libraries and its disk space, as last read by Refresh.
    /// </summary>
    public interface ILegacyPrinterComAdapter
    {
        IList<FileType> JobFiles { get; }

        IList<FileType> ImageFiles { get; }

        IList<FileType> TemplateFiles { get; }

        ulong FreeSpaceKB { get; }

        ulong UsedSpaceKB { get; }

        bool IsTapePrinter { get; }

        /// <summary>
        /// Reads the file lists, the disk space and the inserted cassette again from the device.
        /// </summary>
        void Refresh();

        /// <summary>
        /// The application event raised when files on the printer change.
        /// </summary>
        PrinterMemoryChangedEvent PrinterMemoryChangedEvent { get; }

        /// <summary>
        /// Names of the template file types (ETemplateFileType) the printer's template library
        /// takes.
        /// </summary>
        IList<string> SupportTemplateTypes { get; }

        /// <summary>
        /// The application event raised when a file load to the printer has finished.
        /// </summary>
        LegacyPrinterLoadFileCompletedEvent LoadFileCompleted { get; }
    }
}
