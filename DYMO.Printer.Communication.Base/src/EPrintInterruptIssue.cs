/*
 * PrintInterruptEventArgs carries one of these values to OnPrintInterrupt subscribers as the
 * reason for an interrupt; besides faults, it includes PausedToCut and the cartridge compatibility
 * results.
 */
namespace DYMO.Printer.Communication.Base
{
    /// <summary>
    /// Print interrupt issues for the printer.
    /// </summary>
    public enum EPrintInterruptIssue
    {
        LidOpen,
        NoCartridge,
        CartridgeUnreadable,
        LowOnLabels,
        OutOfLabels,
        LowBattery,
        CriticallyLowBattery,
        LowBatteryCanNotPrint,
        NoCutter,
        CutterJam,
        LabelJam,
        Overheated,
        GenericError,
        PausedToCut,
        CartridgeCompatible,
        CartridgeInCompatible
    }
}
