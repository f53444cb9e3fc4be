/*
 * External power states returned by GetExternalPowerStatus, plus Error and Unknown.
 */
namespace DYMO.Printer.Communication.Base
{
    public enum EExternalPowerSupplyStatus
    {
        NoPower,
        Power,
        Error,
        Unknown
    }
}
