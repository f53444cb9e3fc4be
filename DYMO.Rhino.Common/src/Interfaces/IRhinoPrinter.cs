using DYMO.DLS.Runtime;

namespace DYMO.Rhino.Common.Interfaces
{
    /// <summary>
    /// A tape printer that is reached through a communication library.
    /// </summary>
    public interface IRhinoPrinter : IRuntimePrinter<IDZConsumable, IDYMOTapePrinter>, IPrinterCommunication
    {
    }
}
