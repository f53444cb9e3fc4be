/*
 * Busy state of the printer: Ready, Busy or Unknown.
 */
namespace DYMO.Printer.Communication.Base
{
    public enum EBusyStatus
    {
        Ready,
        Busy,
        Unknown
    }
}
