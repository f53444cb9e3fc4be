/*
 * Charging states returned by GetChargingStatus; NA is separate from Unknown.
 */
namespace DYMO.Printer.Communication.Base
{
    public enum EChargingStatus
    {
        Idle,
        Charging,
        Error,
        Unknown,
        NA
    }
}
