// Stand-in for the maker's XTL printer communication library (XTLCommunicationLibrary, loaded by name
// through PrinterCommunicationLoader): every call goes to the suite's printer simulator
// FakeCommunicationLibrary, so sync and print run against its simulated printer file system.
using System;
using System.Collections.Generic;
using DYMO.Printer.Communication.Base.Enums;
using DYMO.Printer.Communication.Base.Events;
using DYMO.Printer.Communication.Base.FileSystem;
using DYMO.Printer.Communication.Base.Interfaces;
using DYMO.Rhino.Common.Printers.PrinterCommunication;

namespace XTLCommunicationLibrary
{
    /// <summary>
    /// The simulator needs the application's service locator (event aggregator and settings), so
    /// the locator must be set before the library is loaded.
    /// </summary>
    public class XTLCommunication : IRhinoCommunication
    {
        private readonly FakeCommunicationLibrary _printer = new FakeCommunicationLibrary();

        #region ICommonCommunication

        public void GetVersions(out string osVersion, out string fwVersion, out string appVersion, out string mwVersion, out string overallVersion)
        {
            _printer.GetVersions(out osVersion, out fwVersion, out appVersion, out mwVersion, out overallVersion);
        }

        public string GetUpdateLibraryPath()
        {
            return _printer.GetUpdateLibraryPath();
        }

        public void ApplyUpdate(string updateSourcePath)
        {
            _printer.ApplyUpdate(updateSourcePath);
        }

        public void Reboot()
        {
            _printer.Reboot();
        }

        public string GetDeviceId()
        {
            return _printer.GetDeviceId();
        }

        public string GetPrinterType()
        {
            return _printer.GetPrinterType();
        }

        public event EventHandler OnUsbPrinterDisconnect
        {
            add { _printer.OnUsbPrinterDisconnect += value; }
            remove { _printer.OnUsbPrinterDisconnect -= value; }
        }

        public void Open(string printerName, bool lockDevice)
        {
            _printer.Open(printerName, lockDevice);
        }

        public void Close()
        {
            _printer.Close();
        }

        #endregion

        #region IPrinterFileSystem

        public string GetFile(string printerFullPath, string destinationFullPath)
        {
            return _printer.GetFile(printerFullPath, destinationFullPath);
        }

        public string PutFile(string sourceFullPath, string printerFullPath)
        {
            return _printer.PutFile(sourceFullPath, printerFullPath);
        }

        public void RenameFile(string oldFileName, string newFileName)
        {
            _printer.RenameFile(oldFileName, newFileName);
        }

        public void DeleteFile(string printerFullPath)
        {
            _printer.DeleteFile(printerFullPath);
        }

        public DirectoryType GetFiles(string rootFullPath)
        {
            return _printer.GetFiles(rootFullPath);
        }

        public List<string> GetLogFiles()
        {
            return _printer.GetLogFiles();
        }

        public void GetDiskSpaceKb(out ulong freeSpace, out ulong usedSpace)
        {
            _printer.GetDiskSpaceKb(out freeSpace, out usedSpace);
        }

        #endregion

        #region IPrinterStatus

        public List<PrinterStatusItem> GetPrinterStatus()
        {
            return _printer.GetPrinterStatus();
        }

        public List<PrinterStatusItem> GetFilteredPrinterErrorStatus()
        {
            return _printer.GetFilteredPrinterErrorStatus();
        }

        public int GetBatteryChargedPercentage()
        {
            return _printer.GetBatteryChargedPercentage();
        }

        public EBatteryStatus GetBatteryStatus()
        {
            return _printer.GetBatteryStatus();
        }

        public EChargingStatus GetChargingStatus()
        {
            return _printer.GetChargingStatus();
        }

        public EExternalPowerSupplyStatus GetExternalPowerStatus()
        {
            return _printer.GetExternalPowerStatus();
        }

        public void ResumePrinting()
        {
            _printer.ResumePrinting();
        }

        public void ClearErrors()
        {
            _printer.ClearErrors();
        }

        public string GetCassetteIdentifier()
        {
            return _printer.GetCassetteIdentifier();
        }

        public event EventHandler OnCassetteIdentifierChanged
        {
            add { _printer.OnCassetteIdentifierChanged += value; }
            remove { _printer.OnCassetteIdentifierChanged -= value; }
        }

        public event EventHandler OnPrinterException
        {
            add { _printer.OnPrinterException += value; }
            remove { _printer.OnPrinterException -= value; }
        }

        public event EventHandler OnBatteryStatusChanged
        {
            add { _printer.OnBatteryStatusChanged += value; }
            remove { _printer.OnBatteryStatusChanged -= value; }
        }

        public event EventHandler OnBatteryChargedPercentageChanged
        {
            add { _printer.OnBatteryChargedPercentageChanged += value; }
            remove { _printer.OnBatteryChargedPercentageChanged -= value; }
        }

        public event PrinterStatusChangedHandler OnPrinterStatusChanged
        {
            add { _printer.OnPrinterStatusChanged += value; }
            remove { _printer.OnPrinterStatusChanged -= value; }
        }

        public event PrintInterruptHandler OnPrintInterrupt
        {
            add { _printer.OnPrintInterrupt += value; }
            remove { _printer.OnPrintInterrupt -= value; }
        }

        #endregion

        #region IRhinoCommunication

        public string GetJobFileLibraryPath()
        {
            return _printer.GetJobFileLibraryPath();
        }

        public string GetImageLibraryPath()
        {
            return _printer.GetImageLibraryPath();
        }

        public string GetTemplateLibraryPath()
        {
            return _printer.GetTemplateLibraryPath();
        }

        public void FeedForward()
        {
            _printer.FeedForward();
        }

        public void CutLabel()
        {
            _printer.CutLabel();
        }

        public void SetCutterMode(TapeCutMode? mode)
        {
            _printer.SetCutterMode(mode);
        }

        #endregion
    }
}
