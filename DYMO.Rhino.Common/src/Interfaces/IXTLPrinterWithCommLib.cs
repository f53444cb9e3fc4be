using DYMO.Rhino.Common.Printers.PrinterCommunication;

namespace DYMO.Rhino.Common.Interfaces
{
    /// <summary>
    /// An XTL printer that is reached through a communication library.
    /// </summary>
    public interface IXTLPrinterWithCommLib : IXTLPrinter, IPrinterCommunication
    {
        ILegacyPrinterComAdapter LegacyCommunicationLibrary { get; }
    }
}
