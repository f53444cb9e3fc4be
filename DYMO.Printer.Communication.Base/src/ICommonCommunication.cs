/*
 * Operations shared by the legacy and the newer printer interfaces: opening and closing a named
 * printer, version and identity queries, applying updates, rebooting and a USB disconnect event.
 */
using System;

namespace DYMO.Printer.Communication.Base
{
    public interface ICommonCommunication
    {
        /// <summary>
        /// Returns five version strings in one call through out parameters.
        /// </summary>
        void GetVersions(out string OSVersion, out string FWVersion, out string AppVersion, out string MWVersion, out string OverallVersion);
        string GetUpdateLibraryPath();
        void ApplyUpdate(string UpdateSourcePath);
        void Reboot();
        string GetDeviceID();
        string GetPrinterType();

        event EventHandler OnUSBPrinterDisconnect;

        void Open(string PrinterName, bool lockDevice);
        void Close();
    }
}
