/*
 * Wraps an optional printer communication library and exposes it through the two adapter
 * interfaces. The shared _isOpen flag is the centre of the class. UpdateDeviceConnection sets it
 * only while the printer is both selected and connected, and the IsSelectedPrinter and
 * IsPrinterConnected setters call it. Every query and command checks _isOpen first and answers
 * empty, zero or Unknown when it is false. Refresh re-reads file lists, disk space and, for XTL
 * printers, the inserted cassette. Library events are forwarded to the Prism event aggregator only
 * while open, except a USB disconnect, which goes through IsPrinterConnected and so closes the
 * device.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using DYMO.DLS.Runtime;
using DYMO.Printer.Communication.Base.Enums;
using DYMO.Printer.Communication.Base.Events;
using DYMO.Printer.Communication.Base.FileSystem;
using DYMO.Printer.Communication.Base.Interfaces;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces.Services;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;

namespace DYMO.Rhino.Common.Printers.PrinterCommunication
{
    /// <summary>
    /// Links a printer to its device through a communication library loaded by assembly name.
    /// The device is open while the printer is both selected and connected; its status events are
    /// then passed on to the application's event aggregator. Without a library (the parameterless
    /// constructor, or a library that is not installed) it behaves as a printer with no device.
    /// </summary>
    public class PrinterCommunicationAdapter : IPrinterCommunicationAdapter, ILegacyPrinterComAdapter
    {
        /// <summary>
        /// Null for the parameterless constructor or when loading fails. It is used only after a
        /// null check, or behind _isOpen, which UpdateDeviceConnection can only set once it knows
        /// the library exists.
        /// </summary>
        private readonly IRhinoCommunication _library;
        /// <summary>
        /// Null for tape printers and the parameterless constructor, so InsertedCassette then stays
        /// null.
        /// </summary>
        private readonly PrinterPapers<DZConsumable> _compatiblePapers;
        /// <summary>
        /// Null for XTL printers; opening then asks for the application's current printer name
        /// instead.
        /// </summary>
        private readonly string _printerName;
        /// <summary>
        /// Passed straight to the library's Open; set only by the tape printer constructor.
        /// </summary>
        private readonly bool _lockDevice;
        private readonly bool _isTapePrinter;
        /// <summary>
        /// True between a successful Open and the next Close or Reboot; it gates all device calls
        /// and all event forwarding.
        /// </summary>
        private bool _isOpen;
        private bool _isSelectedPrinter;
        private bool _isPrinterConnected;
        /// <summary>
        /// Written only by UpdateInsertedCassette.
        /// </summary>
        private DZConsumable _insertedCassette;
        private IEventAggregator _eventAggregator;

        #region Constructors

        /// <summary>
        /// An adapter with no library: no device is ever opened.
        /// </summary>
        public PrinterCommunicationAdapter()
        {
            // The legacy file lists start empty so they are never null before the first Refresh.
            JobFiles = new List<FileType>();
            ImageFiles = new List<FileType>();
            TemplateFiles = new List<FileType>();
        }

        /// <summary>
        /// For XTL printers: the device opened is the application's current printer, and the
        /// reported cassette is looked up among the printer's compatible papers.
        /// </summary>
        public PrinterCommunicationAdapter(string assemblyName, PrinterPapers<DZConsumable> compatiblePapers)
            : this()
        {
            _compatiblePapers = compatiblePapers;
            // LoadLibrary already attaches the event handlers, so events can arrive before any
            // device is opened; each handler therefore checks _isOpen or cassette support.
            _library = LoadLibrary(assemblyName);
        }

        /// <summary>
        /// For tape printers: the device opened is the named printer, for exclusive use.
        /// </summary>
        public PrinterCommunicationAdapter(string assemblyName, string printerName)
            : this()
        {
            _printerName = printerName;
            _lockDevice = true;
            // Marks the adapter as a tape printer, which turns off cassette detection and gives
            // IsTapePrinter true.
            _isTapePrinter = true;
            _library = LoadLibrary(assemblyName);
        }

        #endregion

        /// <summary>
        /// Resolved through the service locator on first use and cached.
        /// </summary>
        private IEventAggregator EventAggregator
        {
            get
            {
                if (_eventAggregator == null)
                {
                    _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
                }
                return _eventAggregator;
            }
        }

        #region IPrinterCommunicationAdapter Members

        public List<PrinterStatusItem> GetPrinterStatus()
        {
            // Without an open device each call returns a new empty list rather than null.
            return _isOpen ? _library.GetPrinterStatus() : new List<PrinterStatusItem>();
        }

        public List<PrinterStatusItem> GetFilteredPrinterErrorStatus()
        {
            return _isOpen ? _library.GetFilteredPrinterErrorStatus() : new List<PrinterStatusItem>();
        }

        public void ResumePrinting()
        {
            if (_isOpen)
            {
                _library.ResumePrinting();
            }
        }

        public void ClearErrors()
        {
            if (_isOpen)
            {
                _library.ClearErrors();
            }
        }

        public void FeedForward()
        {
            if (_isOpen)
            {
                _library.FeedForward();
            }
        }

        public void CutLabel()
        {
            if (_isOpen)
            {
                _library.CutLabel();
            }
        }

        public void SetCutterMode(TapeCutMode? mode)
        {
            if (_isOpen)
            {
                _library.SetCutterMode(mode);
            }
        }

        /// <summary>
        /// A rebooted device has to be opened again; that happens when it connects again.
        /// </summary>
        public void Reboot()
        {
            if (_isOpen)
            {
                _library.Reboot();
                // The flag is cleared without calling Close. The next setter call that still finds
                // the printer selected and connected sees shouldBeOpen with _isOpen false and
                // opens the device again.
                _isOpen = false;
            }
        }

        public string GetDeviceID()
        {
            return _isOpen ? _library.GetDeviceId() : string.Empty;
        }

        /// <summary>
        /// The overall and firmware versions of the open device; empty without one.
        /// </summary>
        public void GetVersions(out string overallVersion, out string firmwareVersion)
        {
            // Both out values are set to empty first, so they are assigned on every path,
            // including when no device is open.
            overallVersion = string.Empty;
            firmwareVersion = string.Empty;
            if (_isOpen)
            {
                string osVersion, appVersion, mwVersion;
                // The library returns five versions in the order OS, firmware, application,
                // middleware, overall; only firmware and overall are passed back to the caller.
                _library.GetVersions(out osVersion, out firmwareVersion, out appVersion, out mwVersion, out overallVersion);
            }
        }

        public DZConsumable InsertedCassette
        {
            get { return _insertedCassette; }
        }

        /// <summary>
        /// Tape printers have no paper list to identify a cassette in.
        /// </summary>
        public bool IsCassetteDetectionSupported
        {
            // True only for an XTL adapter whose library loaded.
            get { return _library != null && !_isTapePrinter; }
        }

        public string GetCurrentPrinterNameUIThread()
        {
            // The printer service is resolved again each time the delegate runs; no current
            // printer gives an empty name.
            Func<string> readName = () =>
            {
                var printer = ServiceLocator.Current.GetInstance<IPrinterService>().CurrentPrinter;
                return printer == null ? string.Empty : printer.PrinterName;
            };

            try
            {
                // ReadOnUIThread is kept separate and not inlined so that its reference to the WPF
                // Application type is resolved when it is compiled at this call. A missing
                // assembly then surfaces here as FileNotFoundException, which the catch below can
                // handle.
                return ReadOnUIThread(readName);
            }
            catch (FileNotFoundException)
            {
                // Without the desktop runtime there is no WPF application, so no UI thread either.
                return readName();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string ReadOnUIThread(Func<string> readName)
        {
            Application application = Application.Current;
            // With no application, or when already on the dispatcher's thread, the delegate runs
            // directly. Otherwise Dispatcher.Invoke blocks until the UI thread has run it.
            if (application == null || application.Dispatcher.CheckAccess())
            {
                return readName();
            }
            return application.Dispatcher.Invoke(readName);
        }

        public bool IsSelectedPrinter
        {
            get { return _isSelectedPrinter; }
            set
            {
                // UpdateDeviceConnection runs even when the value is unchanged; it acts only when
                // the wanted open state differs from _isOpen.
                _isSelectedPrinter = value;
                UpdateDeviceConnection();
            }
        }

        public bool IsPrinterConnected
        {
            get { return _isPrinterConnected; }
            set
            {
                _isPrinterConnected = value;
                UpdateDeviceConnection();
            }
        }

        public int BatteryChargedPercentage
        {
            // Reads zero when no device is open.
            get { return _isOpen ? _library.GetBatteryChargedPercentage() : 0; }
        }

        public EBatteryStatus BatteryStatus
        {
            get { return _isOpen ? _library.GetBatteryStatus() : EBatteryStatus.Unknown; }
        }

        public EChargingStatus ChargingStatus
        {
            get { return _isOpen ? _library.GetChargingStatus() : EChargingStatus.Unknown; }
        }

        public EExternalPowerSupplyStatus ExternalPowerStatus
        {
            get { return _isOpen ? _library.GetExternalPowerStatus() : EExternalPowerSupplyStatus.Unknown; }
        }

        public EBatteryChargedLevel BatteryChargedLevel
        {
            get
            {
                // A closed device gives Unknown here, which falls to eNotUsed, as does any status
                // not listed below.
                switch (BatteryStatus)
                {
                    case EBatteryStatus.High:
                        return EBatteryChargedLevel.eHigh;
                    case EBatteryStatus.Medium:
                        return EBatteryChargedLevel.eMedium;
                    case EBatteryStatus.Low:
                        return EBatteryChargedLevel.eLow;
                    case EBatteryStatus.CriticallyLow:
                        return EBatteryChargedLevel.eCriticallyLow;
                    case EBatteryStatus.Empty:
                        return EBatteryChargedLevel.eEmpty;
                    default:
                        return EBatteryChargedLevel.eNotUsed;
                }
            }
        }

        #endregion

        #region ILegacyPrinterComAdapter Members

        /// <summary>
        /// Refresh replaces these lists instead of clearing them, so a caller holding an earlier
        /// list keeps its old contents.
        /// </summary>
        public IList<FileType> JobFiles { get; private set; }

        public IList<FileType> ImageFiles { get; private set; }

        public IList<FileType> TemplateFiles { get; private set; }

        public ulong FreeSpaceKB { get; private set; }

        public ulong UsedSpaceKB { get; private set; }

        public bool IsTapePrinter
        {
            get { return _isTapePrinter; }
        }

        /// <summary>
        /// With no open device everything reads empty.
        /// </summary>
        public void Refresh()
        {
            if (_isOpen)
            {
                // Each library path is listed separately through ReadFiles, which keeps only
                // top-level files.
                JobFiles = ReadFiles(_library.GetJobFileLibraryPath());
                ImageFiles = ReadFiles(_library.GetImageLibraryPath());
                TemplateFiles = ReadFiles(_library.GetTemplateLibraryPath());

                ulong freeSpace;
                ulong usedSpace;
                _library.GetDiskSpaceKb(out freeSpace, out usedSpace);
                FreeSpaceKB = freeSpace;
                UsedSpaceKB = usedSpace;
            }
            else
            {
                JobFiles = new List<FileType>();
                ImageFiles = new List<FileType>();
                TemplateFiles = new List<FileType>();
                FreeSpaceKB = 0;
                UsedSpaceKB = 0;
            }

            // This also runs when the device is closed; the inserted cassette is then reset to
            // null and nothing is published.
            if (IsCassetteDetectionSupported)
            {
                UpdateInsertedCassette();
            }
        }

        public PrinterMemoryChangedEvent PrinterMemoryChangedEvent
        {
            get { return EventAggregator.GetEvent<PrinterMemoryChangedEvent>(); }
        }

        /// <summary>
        /// A device with a communication library keeps templates of every type in its template
        /// library.
        /// </summary>
        public IList<string> SupportTemplateTypes
        {
            // A new list on every read; empty when no library loaded.
            get { return _library == null ? new List<string>() : Enum.GetNames(typeof(ETemplateFileType)).ToList(); }
        }

        public LegacyPrinterLoadFileCompletedEvent LoadFileCompleted
        {
            get { return EventAggregator.GetEvent<LegacyPrinterLoadFileCompletedEvent>(); }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A library that is not installed leaves the adapter without one.
        /// </summary>
        private IRhinoCommunication LoadLibrary(string assemblyName)
        {
            IRhinoCommunication library;
            try
            {
                // FileNotFoundException derives from IOException, so a missing assembly lands in
                // the first catch. BadImageFormatException covers a file that is not a loadable
                // assembly. Any other exception propagates to the constructor's caller.
                library = PrinterCommunicationLoader.LoadLibrary<IRhinoCommunication>(assemblyName);
            }
            catch (IOException)
            {
                return null;
            }
            catch (BadImageFormatException)
            {
                return null;
            }

            // The loader may return null, in which case no handlers are attached and the adapter
            // has no library.
            if (library != null)
            {
                library.OnPrinterStatusChanged += HandlePrinterStatusChanged;
                library.OnPrintInterrupt += HandlePrintInterrupt;
                library.OnCassetteIdentifierChanged += HandleCassetteIdentifierChanged;
                library.OnBatteryStatusChanged += HandleBatteryStatusChanged;
                library.OnBatteryChargedPercentageChanged += HandleBatteryChargedPercentageChanged;
                library.OnUsbPrinterDisconnect += HandleUsbPrinterDisconnect;
            }
            return library;
        }

        /// <summary>
        /// Opens the device when the printer is selected and connected, and closes it otherwise.
        /// </summary>
        private void UpdateDeviceConnection()
        {
            if (_library == null)
            {
                return;
            }

            // For example, selected true and connected false gives shouldBeOpen false; an open
            // device is then closed, and a closed one is left alone.
            bool shouldBeOpen = _isSelectedPrinter && _isPrinterConnected;
            if (shouldBeOpen && !_isOpen)
            {
                // Tape printers open their own name; XTL printers open whatever printer the
                // application currently has, read on the UI thread.
                _library.Open(_printerName ?? GetCurrentPrinterNameUIThread(), _lockDevice);
                // Set before Refresh so Refresh reads from the device rather than resetting to
                // empty.
                _isOpen = true;
                Refresh();
            }
            else if (!shouldBeOpen && _isOpen)
            {
                // Cleared before Close so any event the library raises while closing is dropped,
                // and so the following Refresh empties the lists and cassette.
                _isOpen = false;
                _library.Close();
                Refresh();
            }
        }

        private IList<FileType> ReadFiles(string libraryPath)
        {
            DirectoryType directory = _library.GetFiles(libraryPath);
            // A null directory from the library gives an empty list.
            return directory == null ? new List<FileType>() : directory.TopLevelFiles;
        }

        /// <summary>
        /// While the device is open the application is told the cassette it reports.
        /// </summary>
        private void UpdateInsertedCassette()
        {
            string identifier = _isOpen ? _library.GetCassetteIdentifier() : null;
            // Matches on either SKU or LabelID and takes the first paper that fits. An empty
            // identifier, a closed device or no paper list gives null.
            _insertedCassette = string.IsNullOrEmpty(identifier) || _compatiblePapers == null
                ? null
                : _compatiblePapers.FirstOrDefault(paper => paper.SKU == identifier || paper.LabelID == identifier);
            if (_isOpen)
            {
                // Published on every call while open, even if the cassette did not change, and
                // null is published when nothing matched.
                EventAggregator.GetEvent<InsertedCassetteChangedEvent>().Publish(_insertedCassette);
            }
        }

        private void HandlePrinterStatusChanged(object sender, PrinterStatusEventArgs e)
        {
            // Status from a device that is not open is dropped.
            if (!_isOpen)
            {
                return;
            }

            // The whole list goes out first, then each item on its own event.
            EventAggregator.GetEvent<PrinterStatusChangedEvent>().Publish(e.StatusList);
            foreach (PrinterStatusItem item in e.StatusList)
            {
                PublishStatusItem(item);
            }
        }

        /// <summary>
        /// Each status item also goes out on the event of its own kind.
        /// </summary>
        private void PublishStatusItem(PrinterStatusItem item)
        {
            // EnumValue is cast to the enum of the item's kind. Kinds not listed here get only the
            // whole-list event above.
            switch (item.StatusItem)
            {
                case EPrintStatusItem.PowerStatus:
                    EventAggregator.GetEvent<PowerStatusChangedEvent>().Publish((EPowerStatus)item.EnumValue);
                    break;
                case EPrintStatusItem.CassetteDoorStatus:
                    EventAggregator.GetEvent<CassetteDoorStatusChangedEvent>().Publish((ECassetteDoorStatus)item.EnumValue);
                    break;
                case EPrintStatusItem.CassettePresence:
                    EventAggregator.GetEvent<CassettePresenceStatusChangedEvent>().Publish((ECassettePresence)item.EnumValue);
                    break;
                case EPrintStatusItem.PrintHeadTemperature:
                    EventAggregator.GetEvent<PrintHeadTemperatureStatusChangedEvent>().Publish((EPrintHeadTemperature)item.EnumValue);
                    break;
                case EPrintStatusItem.CutterStatus:
                    EventAggregator.GetEvent<CutterStatusChangedEvent>().Publish((ECutterStatus)item.EnumValue);
                    break;
                case EPrintStatusItem.LabelStatus:
                    EventAggregator.GetEvent<LabelStatusChangedEvent>().Publish((ELabelStatus)item.EnumValue);
                    break;
                case EPrintStatusItem.CassetteMemoryStatus:
                    EventAggregator.GetEvent<CassetteMemoryStatusChangedEvent>().Publish((ECassetteMemoryStatus)item.EnumValue);
                    break;
                case EPrintStatusItem.PrintStatus:
                    EventAggregator.GetEvent<PrintStatusChangedEvent>().Publish((EPrintStatus)item.EnumValue);
                    break;
                case EPrintStatusItem.ExternalPowerSupplyStatus:
                    EventAggregator.GetEvent<ExternalPowerSupplyStatusChangedEvent>().Publish((EExternalPowerSupplyStatus)item.EnumValue);
                    break;
                case EPrintStatusItem.BatteryStatus:
                    EventAggregator.GetEvent<BatteryStatusChangedEvent>().Publish((EBatteryStatus)item.EnumValue);
                    break;
                case EPrintStatusItem.ChargingStatus:
                    EventAggregator.GetEvent<ChargingStatusChangedEvent>().Publish((EChargingStatus)item.EnumValue);
                    break;
            }
        }

        private void HandlePrintInterrupt(object sender, PrintInterruptEventArgs e)
        {
            if (_isOpen)
            {
                EventAggregator.GetEvent<PrintingInterruptEvent>().Publish(e);
            }
        }

        private void HandleCassetteIdentifierChanged(object sender, EventArgs e)
        {
            if (IsCassetteDetectionSupported)
            {
                // The identifier event itself carries no data; the identifier is read again from
                // the library.
                UpdateInsertedCassette();
            }
        }

        private void HandleBatteryStatusChanged(object sender, EventArgs e)
        {
            if (_isOpen)
            {
                // The values are read from the library through the properties rather than taken
                // from the event.
                EventAggregator.GetEvent<BatteryStatusChangedEvent>().Publish(BatteryStatus);
                EventAggregator.GetEvent<ChargingStatusChangedEvent>().Publish(ChargingStatus);
            }
        }

        private void HandleBatteryChargedPercentageChanged(object sender, EventArgs e)
        {
            if (_isOpen)
            {
                EventAggregator.GetEvent<BatteryChargedPercentageChangedEvent>().Publish(BatteryChargedPercentage);
            }
        }

        private void HandleUsbPrinterDisconnect(object sender, EventArgs e)
        {
            // Going through the setter closes the device and refreshes everything to empty. It
            // opens again only when IsPrinterConnected is set true while the printer is still
            // selected.
            IsPrinterConnected = false;
        }

        #endregion
    }
}
