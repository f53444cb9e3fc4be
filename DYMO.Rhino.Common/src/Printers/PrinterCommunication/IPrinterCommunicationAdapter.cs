using System.Collections.Generic;
using DYMO.DLS.Runtime;
using DYMO.Printer.Communication.Base.Enums;
using DYMO.Printer.Communication.Base.Events;

namespace DYMO.Rhino.Common.Printers.PrinterCommunication
{
    /// <summary>
    /// A printer's link to its device: status, battery, the inserted cassette and the cutter.
    /// Without an open device the queries answer empty or unknown and the commands do nothing.
    /// </summary>
    public interface IPrinterCommunicationAdapter
    {
        List<PrinterStatusItem> GetPrinterStatus();

        List<PrinterStatusItem> GetFilteredPrinterErrorStatus();

        void ResumePrinting();

        void ClearErrors();

        void FeedForward();

        void CutLabel();

        void SetCutterMode(TapeCutMode? mode);

        void Reboot();

        string GetDeviceID();

        void GetVersions(out string overallVersion, out string firmwareVersion);

        /// <summary>
        /// The cassette the device reports, among the printer's compatible papers; null when none.
        /// </summary>
        DZConsumable InsertedCassette { get; }

        bool IsCassetteDetectionSupported { get; }

        /// <summary>
        /// Name of the application's current printer, read on the UI thread.
        /// </summary>
        string GetCurrentPrinterNameUIThread();

        /// <summary>
        /// Set for the printer the user has selected; only that printer's device is opened and
        /// passes its events on to the application.
        /// </summary>
        bool IsSelectedPrinter { get; set; }

        bool IsPrinterConnected { get; set; }

        int BatteryChargedPercentage { get; }

        EBatteryStatus BatteryStatus { get; }

        EChargingStatus ChargingStatus { get; }

        EExternalPowerSupplyStatus ExternalPowerStatus { get; }

        EBatteryChargedLevel BatteryChargedLevel { get; }
    }
}
