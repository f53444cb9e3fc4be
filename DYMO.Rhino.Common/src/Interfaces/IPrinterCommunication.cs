using DYMO.Rhino.Common.Printers.PrinterCommunication;

namespace DYMO.Rhino.Common.Interfaces
{
    /// <summary>
    /// A printer that talks to its device through a communication library.
    /// </summary>
    public interface IPrinterCommunication
    {
        /// <summary>
        /// Null when the printer has no communication library.
        /// </summary>
        IPrinterCommunicationAdapter CommunicationLibrary { get; }

        /// <summary>
        /// True when the device has to be opened for exclusive use.
        /// </summary>
        bool IsRequiredToLock { get; }
    }
}
