/*
 * Battery states returned by GetBatteryStatus, from High down to NoBattery.
 */
namespace DYMO.Printer.Communication.Base
{
    public enum EBatteryStatus
    {
        High,
        Medium,
        Low,
        CriticallyLow,
        Empty,
        NoBattery,
        Error,
        Unknown
    }
}
