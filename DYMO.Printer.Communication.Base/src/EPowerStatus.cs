/*
 * Power states that keep a critical error apart from having no power to print.
 */
namespace DYMO.Printer.Communication.Base
{
    public enum EPowerStatus
    {
        NoError,
        CriticalError,
        NoPowerToPrint,
        Unknown
    }
}
