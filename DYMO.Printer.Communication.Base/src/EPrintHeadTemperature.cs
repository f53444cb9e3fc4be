/*
 * Print head temperature states, including Disabled and Overheated.
 */
namespace DYMO.Printer.Communication.Base
{
    public enum EPrintHeadTemperature
    {
        NoError,
        Disabled,
        Overheated,
        Error,
        Unknown
    }
}
