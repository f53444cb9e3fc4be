/*
 * Status access shared by both printer interfaces. It covers polling the full or error-filtered
 * status list, battery and power readings, resume and clear-error calls, and events raised when
 * status, battery, cassette or interrupt state changes.
 */
using System;
using System.Collections.Generic;

namespace DYMO.Printer.Communication.Base
{
    public interface IPrinterStatus
    {
        List<PrinterStatusItem> GetPrinterStatus();
        List<PrinterStatusItem> GetFilteredPrinterErrorStatus();

        int GetBatteryChargedPercentage();
        EBatteryStatus GetBatteryStatus();
        EChargingStatus GetChargingStatus();
        EExternalPowerSupplyStatus GetExternalPowerStatus();

        void ResumePrinting();
        void ClearErrors();

        string GetCassetteIdentifier();

        event EventHandler OnCassetteIdentifierChanged;
        event EventHandler OnPrinterException;

        event EventHandler OnBatteryStatusChanged;
        event EventHandler OnBatteryChargedPercentageChanged;
        event PrinterStatusChangedHandler OnPrinterStatusChanged;
        event PrintInterruptHandler OnPrintInterrupt;

    }
}
