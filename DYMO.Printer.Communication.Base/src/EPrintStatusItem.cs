/*
 * Names the status category of a PrinterStatusItem; each member has an enum with a matching name,
 * such as BatteryStatus and EBatteryStatus.
 */
namespace DYMO.Printer.Communication.Base
{
    public enum EPrintStatusItem
    {
        PowerStatus,
        CassetteDoorStatus,
        CassettePresence,
        PrintHeadTemperature,
        CutterStatus,
        LabelStatus,
        CassetteMemoryStatus,
        PrintStatus,
        ExternalPowerSupplyStatus,
        BatteryStatus,
        ChargingStatus,
        BusyStatus
    }
}
