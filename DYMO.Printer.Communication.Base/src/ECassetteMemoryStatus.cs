/*
 * Cassette memory states: NoError, Disabled, Error and Unknown.
 */
namespace DYMO.Printer.Communication.Base
{
    public enum ECassetteMemoryStatus
    {
        NoError,
        Disabled,
        Error,
        Unknown
    }
}
