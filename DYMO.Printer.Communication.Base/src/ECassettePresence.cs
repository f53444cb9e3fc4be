/*
 * Cassette presence states, where New is a separate value from Yes.
 */
namespace DYMO.Printer.Communication.Base
{
    public enum ECassettePresence
    {
        Yes,
        No,
        New,
        Error,
        Unknown
    }
}
