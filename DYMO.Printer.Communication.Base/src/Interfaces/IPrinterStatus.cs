#region Includes
using System;
using System.Collections.Generic;
using DYMO.Printer.Communication.Base.Enums;
using DYMO.Printer.Communication.Base.Events;
#endregion

namespace DYMO.Printer.Communication.Base.Interfaces;

/// <summary>
/// Defines an interface for polling printer status and obtaining battery information
/// if the printer has a battery supported.
/// </summary>
public interface IPrinterStatus
{
    #region Methods

    /// <summary>
    /// Gets a list of events that signal the issue for some of the printer statuses.
    /// Can be called during printing.
    /// </summary>
    /// <returns>A list of printer status items.</returns>
    List<PrinterStatusItem> GetPrinterStatus();

    /// <summary>
    /// Like GetPrinterStatus, but returns only the items that are treated as errors.
    /// </summary>
    List<PrinterStatusItem> GetFilteredPrinterErrorStatus();

    /// <summary>
    /// Gets the battery percentage remaining of the battery charge.
    /// </summary>
    /// <returns>Integer value from 0..100 (%)</returns>
    int GetBatteryChargedPercentage();

    /// <summary>
    /// Gets the battery status of the installed battery.
    /// </summary>
    /// <returns>The battery status enum value.</returns>
    EBatteryStatus GetBatteryStatus();

    /// <summary>
    /// Gets the charging status.
    /// </summary>
    /// <returns>The charge status enum value.</returns>
    EChargingStatus GetChargingStatus();

    /// <summary>
    /// Gets the status of the external power.
    /// </summary>
    /// <returns>The value of the external power enum value.</returns>
    EExternalPowerSupplyStatus GetExternalPowerStatus();

    /// <summary>
    /// Sends a resume command to the printer.
    /// </summary>
    /// <remarks>Issued after the operator had closed the printer lid, replaced the supply, etc and is ready to resume printing.</remarks>
    void ResumePrinting();
        
    /// <summary>
    ///  Sends a clear errors command to the printer. Clears all errors on the printer in a possible comm. iteration.
    /// </summary>
    void ClearErrors();
        
    /// <summary>
    /// The value whose change raises OnCassetteIdentifierChanged.
    /// </summary>
    string GetCassetteIdentifier();

    #endregion

    /// <summary>
    /// Occurs when the identifier of the currently loaded cassette changes.
    /// </summary>
    event EventHandler OnCassetteIdentifierChanged;

    #region Events

    /// <summary>
    /// Raised for errors found while talking to the printer, outside of a direct call.
    /// </summary>
    event EventHandler OnPrinterException;

    event EventHandler OnBatteryStatusChanged;

    event EventHandler OnBatteryChargedPercentageChanged;

    /// <summary>
    /// Occurs when a printer status has changed.
    /// </summary>
    event PrinterStatusChangedHandler OnPrinterStatusChanged;

    /// <summary>
    /// Raised when printing stops for a reason that needs operator action before ResumePrinting.
    /// </summary>
    event PrintInterruptHandler OnPrintInterrupt;

    #endregion
}
