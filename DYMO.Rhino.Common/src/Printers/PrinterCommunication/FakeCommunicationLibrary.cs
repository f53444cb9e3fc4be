/*
 * Simulates a printer connection by reading and writing the shared FakePrinterModel and the local
 * file system. FakeCommunicationLibrary subscribes to the model's PropertyChanged,
 * CreatePrinterStatusChanged and CreatePrintInterrupt events and raises its own printer events in
 * response. It also listens for the Prism PrinterChangedEvent, so the model takes on the type and
 * compatible consumables of whichever printer the application selects. Status getters read the
 * model's current values, and file calls copy, move or delete files on the local disk.
 * DummyPrinterCommStrategy is a separate adapter whose members do nothing and return fixed empty,
 * zero, false or null values.
 */
namespace DYMO.Rhino.Common.Printers.PrinterCommunication
{
    using DYMO.Common;
    using DYMO.DLS.Runtime;
    using DYMO.Rhino.Common.Events;
    using DYMO.Rhino.Common.Interfaces;
    using DYMO.Printer.Communication.Base;
    using DYMO.Printer.Communication.Base.Enums;
    using TapeCutMode = DYMO.Printer.Communication.Base.Enums.TapeCutMode;
    using DYMO.Printer.Communication.Base.Events;
    using DYMO.Printer.Communication.Base.Interfaces;
    using DYMO.Printer.Communication.Base.FileSystem;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.ServiceLocation;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;

    public class FakeCommunicationLibrary : IRhinoCommunication
    {
        #region Events

        /// <summary>
        /// Raised from FireCassetteChanged when the model reports a change to its
        /// CassetteIdentifier property.
        /// </summary>
        public event EventHandler OnCassetteIdentifierChanged;

        /// <summary>
        /// Only FirePrinterException raises this, and nothing in this class calls that method.
        /// </summary>
        public event EventHandler OnPrinterException;

        /// <summary>
        /// Occurs when battery status changes.
        /// </summary>
        public event EventHandler OnBatteryStatusChanged;

        /// <summary>
        /// Occurs when battery charged percentage changes.
        /// </summary>
        public event EventHandler OnBatteryChargedPercentageChanged;

        /// <summary>
        /// Occurs when a printer status change happens.
        /// </summary>
        public event PrinterStatusChangedHandler OnPrinterStatusChanged;

        /// <summary>
        /// Occurs when next print Label command confirmation does not happen.
        /// </summary>
        public event PrintInterruptHandler OnPrintInterrupt;

        /// <summary>
        /// Occurs when the USB printer is disconnected.
        /// </summary>
        public event EventHandler OnUsbPrinterDisconnect;

        #endregion Events

        #region Constructors

        /// <summary>
        /// Every instance attaches to the same model returned by FakePrinterModel.Instance, so a
        /// model change reaches every live instance that is still subscribed.
        /// </summary>
        public FakeCommunicationLibrary()
        {
            Model.PropertyChanged += Model_PropertyChanged;

            // Needs ServiceLocator.Current to be set up with an IEventAggregator before any
            // instance is built, or construction fails at this line.
            ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<PrinterChangedEvent>().Subscribe(OnPrinterChanged);

            // These subscriptions match the ones Open adds and Close removes, so a freshly built
            // instance already raises events before Open is called.
            Model.CreatePrinterStatusChanged += new EventHandler(Model_CreatePrinterStatusChanged);
            Model.CreatePrintInterrupt += new EventHandler(Model_CreatePrintInterrupt);
        }

        /// <summary>
        /// A new delegate for the same method and target counts as equal, so this removes the
        /// handlers the constructor added.
        /// </summary>
        ~FakeCommunicationLibrary()
        {
            Model.CreatePrinterStatusChanged -= new EventHandler(Model_CreatePrinterStatusChanged);
            Model.CreatePrintInterrupt -= new EventHandler(Model_CreatePrintInterrupt);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Builds the list sent with a model-requested status change, adding one item for each
        /// status whose Send flag is set on the model, in the fixed order shown. With no flags set
        /// the list is empty, and Model_CreatePrinterStatusChanged still raises the event with that
        /// empty list.
        /// </summary>
        protected List<PrinterStatusItem> CreateChangedStatusList()
        {
            List<PrinterStatusItem> statusItems = new List<PrinterStatusItem>();

            if (Model.SendBatteryStatus)
            {
                statusItems.Add(new PrinterStatusItem(EPrintStatusItem.BatteryStatus, Model.BatteryStatus));
            }

            if (Model.SendCassetteDoorStatus)
            {
                statusItems.Add(new PrinterStatusItem(EPrintStatusItem.CassetteDoorStatus, Model.CassetteDoorStatus));
            }

            if (Model.SendCassetteMemoryStatus)
            {
                statusItems.Add(new PrinterStatusItem(EPrintStatusItem.CassetteMemoryStatus, Model.CassetteMemoryStatus));
            }

            if (Model.SendCassettePresenceStatus)
            {
                statusItems.Add(new PrinterStatusItem(EPrintStatusItem.CassettePresence, Model.CassettePresenceStatus));
            }

            if (Model.SendChargingStatus)
            {
                statusItems.Add(new PrinterStatusItem(EPrintStatusItem.ChargingStatus, Model.ChargingStatus));
            }

            if (Model.SendCutterStatus)
            {
                statusItems.Add(new PrinterStatusItem(EPrintStatusItem.CutterStatus, Model.CutterStatus));
            }

            if (Model.SendExtPowerSupplyStatus)
            {
                statusItems.Add(new PrinterStatusItem(EPrintStatusItem.ExternalPowerSupplyStatus, Model.ExtPowerSupplyStatus));
            }

            if (Model.SendLabelStatus)
            {
                statusItems.Add(new PrinterStatusItem(EPrintStatusItem.LabelStatus, Model.LabelStatus));
            }

            if (Model.SendPowerStatus)
            {
                statusItems.Add(new PrinterStatusItem(EPrintStatusItem.PowerStatus, Model.PowerStatus));
            }

            if (Model.SendPrintHeadTempStatus)
            {
                statusItems.Add(new PrinterStatusItem(EPrintStatusItem.PrintHeadTemperature, Model.PrintHeadTempStatus));
            }

            if (Model.SendPrintStatus)
            {
                statusItems.Add(new PrinterStatusItem(EPrintStatusItem.PrintStatus, Model.PrintStatus));
            }

            return statusItems;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sends each model property change to one event. CassetteIdentifier is tested first, then
        /// any name ending in "Status" (a case-sensitive match), then BatteryChargedPercentage. A
        /// name like "SendBatteryStatus" also matches "Status$", but FirePrinterStatusChanged has
        /// no case for it, so nothing is raised. A null PropertyName gets past the first test and
        /// makes Regex.Match throw ArgumentNullException.
        /// </summary>
        private void Model_PropertyChanged(object obj, System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "CassetteIdentifier")
            {
                FireCassetteChanged();
            }
            else if (Regex.Match(args.PropertyName, "Status$").Success)
            {
                // A change to BatteryStatus or ChargingStatus also comes through here, so it
                // raises OnPrinterStatusChanged, not OnBatteryStatusChanged.
                FirePrinterStatusChanged(args.PropertyName);
            }
            else if (args.PropertyName == "BatteryChargedPercentage")
            {
                FireBatterChargedPercentageChanged();
            }
        }

        /// <summary>
        /// Copies the model's PrintInterruptIssue and PageNumberToResume into the event arguments
        /// at the moment the model asks for an interrupt.
        /// </summary>
        private void Model_CreatePrintInterrupt(Object sender, EventArgs e)
        {
            if (OnPrintInterrupt != null)
            {
                OnPrintInterrupt(this, new PrintInterruptEventArgs(Model.PrintInterruptIssue, Model.PageNumberToResume));
            }

        }

        /// <summary>
        /// Unlike FirePrinterStatusChanged, which reports a single property, this sends every
        /// status the model has flagged for sending.
        /// </summary>
        private void Model_CreatePrinterStatusChanged(Object sender, EventArgs e)
        {
            if (OnPrinterStatusChanged != null)
            {
                OnPrinterStatusChanged(this, new PrinterStatusEventArgs(CreateChangedStatusList()));
            }

        }

        private void OnPrinterChanged(IGenericPrinter<IConsumable> printer)
        {
            // the simulated printer reports the type of the printer the application selected
            Model.PrinterType = printer.PrinterModel;

            // populate the cassette list
            Model.Cassettes = new PrinterPapers<DZConsumable>(printer.CompatibleConsumables.Cast<DZConsumable>());
        }
        #endregion

        #region Properties

        /// <summary>
        /// Every use of Model goes to FakePrinterModel.Instance, so this class keeps no printer
        /// state of its own.
        /// </summary>
        private FakePrinterModel Model
        {
            get { return FakePrinterModel.Instance; }
        }

        protected string CassetteIdentifier
        {
            get
            {
                return Model.CassetteIdentifier;
            }
        }

        #endregion

        #region IPrinterCommunication Members

        /// <summary>
        /// Always returns eleven items in this fixed order and ignores the model's Send flags,
        /// which only affect CreateChangedStatusList.
        /// </summary>
        public List<PrinterStatusItem> GetPrinterStatus()
        {
            return new List<PrinterStatusItem>
            {
                new PrinterStatusItem(EPrintStatusItem.PowerStatus, Model.PowerStatus),
                new PrinterStatusItem(EPrintStatusItem.CassetteDoorStatus, Model.CassetteDoorStatus),
                new PrinterStatusItem(EPrintStatusItem.CassettePresence, Model.CassettePresenceStatus),
                new PrinterStatusItem(EPrintStatusItem.PrintHeadTemperature, Model.PrintHeadTempStatus),
                new PrinterStatusItem(EPrintStatusItem.LabelStatus, Model.LabelStatus),
                new PrinterStatusItem(EPrintStatusItem.CutterStatus, Model.CutterStatus),
                new PrinterStatusItem(EPrintStatusItem.CassetteMemoryStatus, Model.CassetteMemoryStatus),
                new PrinterStatusItem(EPrintStatusItem.PrintStatus, Model.PrintStatus),
                new PrinterStatusItem(EPrintStatusItem.ExternalPowerSupplyStatus, Model.ExtPowerSupplyStatus),
                new PrinterStatusItem(EPrintStatusItem.BatteryStatus, Model.BatteryStatus),
                new PrinterStatusItem(EPrintStatusItem.ChargingStatus, Model.ChargingStatus)
            };
        }

        /// <summary>
        /// Returns the same full, unfiltered list as GetPrinterStatus.
        /// </summary>
        public List<PrinterStatusItem> GetFilteredPrinterErrorStatus()
        {
            return GetPrinterStatus();
        }

        public void ResumePrinting()
        {
            // do nothing
        }

        public void ClearErrors()
        { 
            // do nothing
        }

        public void FeedForward()
        {
            // do nothing
        }

        public void SetCutterMode(TapeCutMode? mode)
        {
            // do nothing
        }

        public void CutLabel()
        {
            // do nothing
        }

        public void Reboot()
        {
            // do nothing
        }

        /// <summary>
        /// The simulated printer keeps the name of the last update file it was given.
        /// </summary>
        public void ApplyUpdate(string updateSourcePath)
        {
            // Throws the communication library's own FileNotFoundException rather than
            // System.IO.FileNotFoundException, so callers must catch that type.
            if (!File.Exists(updateSourcePath))
            {
                throw new DYMO.Printer.Communication.Base.Exceptions.FileNotFoundException(updateSourcePath);
            }
            Model.AppliedUpdate = Path.GetFileName(updateSourcePath);
        }

        public string GetPrinterType()
        {
            return Model.PrinterType;
        }

        public string GetDeviceId()
        {
            // The same fixed id that DummyPrinterCommStrategy.GetDeviceID returns.
            return "FakePrinter";
        }

        public string GetCassetteIdentifier()
		{
            return CassetteIdentifier;
		}

        public int GetBatteryChargedPercentage()
		{
            return BatteryChargedPercentage;
		}

        protected int BatteryChargedPercentage
		{
			get
			{
                return Model.BatteryChargedPercentage;
			}
		}

        public EBatteryStatus GetBatteryStatus()
        {
            return BatteryStatus;
        }

        protected EBatteryStatus BatteryStatus
        {
            get
            {
                return Model.BatteryStatus;
            }
        }

        public EChargingStatus GetChargingStatus()
        {
            return ChargingStatus;
        }

        protected EChargingStatus ChargingStatus
        {
            get
            {
                return Model.ChargingStatus;
            }
        }

        /// <summary>
        /// Always reports NoPower, whatever the model's ExtPowerSupplyStatus holds.
        /// </summary>
        public EExternalPowerSupplyStatus GetExternalPowerStatus()
        {
            return EExternalPowerSupplyStatus.NoPower;
        }

        /// <summary>
        /// Copies the file and returns the path it actually used, choosing a new name when the
        /// target already exists. For C:\out\label.txt the candidates run label0.txt, label1.txt
        /// and so on until a name is free.
        /// </summary>
        public string GetFile(string printerFullPath, string destinationFullPath)
        {
            int index = 0;
            string newName = destinationFullPath;
            string originalName = Path.GetFileNameWithoutExtension(destinationFullPath);
            // Each pass builds its candidate from the original path, so suffixes replace each
            // other rather than pile up.
            while (File.Exists(newName))
            {
                // Replace works on every occurrence of the base name in the full path, directory
                // parts included.
                newName = destinationFullPath.Replace(originalName, originalName + index++);
            }
        
            // File.Copy is called without overwrite, and the loop has already picked a name that
            // did not exist when it was checked.
            File.Copy(printerFullPath, newName);

            return newName;
        }

        /// <summary>
        /// Uploading is the same local copy with the arguments in the same order: sourceFullPath is
        /// copied to printerFullPath, or to a numbered variant if that already exists.
        /// </summary>
        public string PutFile(string sourceFullPath, string printerFullPath)
        {
            return GetFile(sourceFullPath, printerFullPath);
        }
        
        public string GetImageLibraryPath()
        {
            return Model.ImageLibraryPath;

        }

        public string GetJobFileLibraryPath()
        {
            return Model.JobFileLibraryPath;
        }

        public string GetTemplateLibraryPath()
        {
            return Model.TemplateLibraryPath;
        }

        public string GetUpdateLibraryPath()
        {
            // A fixed local folder, not a value from the model like the other library paths.
            return "c:\\tmp";
        }

        /// <summary>
        /// Acts directly on the local disk path given, with no printer-side translation.
        /// </summary>
        public void DeleteFile(string fileName)
        {
            File.Delete(fileName);
        }

        /// <summary>
        /// Renames on the local disk, like DeleteFile.
        /// </summary>
        public void RenameFile(string oldFileName, string newFileName)
        {
            File.Move(oldFileName, newFileName);
        }

        /// <summary>
        /// Callers get null instead of an exception when the directory cannot be read because of
        /// permissions.
        /// </summary>
        public DirectoryType GetFiles(string fullPath)
        {
            try
            {
                return new DirectoryType(fullPath);
            }
            catch (UnauthorizedAccessException Ex)
            {
                Ex.Message.ToString();
                return null;
            }
        }

        /// <summary>
        /// There are no simulated log files, so this returns a new empty list.
        /// </summary>
        public List<string> GetLogFiles()
        {
            try
            {
                return new List<string>();
            }
            catch (UnauthorizedAccessException Ex)
            {
                Ex.Message.ToString();
                return null;
            }
        }

        /// <summary>
        /// Fixed version strings; nothing here reads the model.
        /// </summary>
        public void GetVersions(out string OSVersion, out string FWVersion, out string AppVersion, out string MWVersion, out string OverallVersion)
        {
            OSVersion = "1.00.789";
            FWVersion = "2.1.112";
            AppVersion = "1.0";
            MWVersion = "1.1";
            OverallVersion = "1.0";
        }

        /// <summary>
        /// Reports the first drive that DriveInfo.GetDrives lists, converting bytes to kilobytes by
        /// integer division.
        /// </summary>
        public void GetDiskSpaceKb(out ulong freeSpace, out ulong usedSpace)
        {
            DriveInfo info = DriveInfo.GetDrives().First();
            freeSpace = Convert.ToUInt64(info.TotalFreeSpace / 1024);
            // Example: 500,000,000,000 bytes total and 100,000,000,000 free give 97,656,250 KB
            // free and 488,281,250 - 97,656,250 = 390,625,000 KB used.
            usedSpace = Convert.ToUInt64(info.TotalSize / 1024) - Convert.ToUInt64(freeSpace);
        }

        /// <summary>
        /// PrinterName and lockDevice are ignored.
        /// </summary>
        public void Open(string PrinterName, bool lockDevice)
        {
            //fake printer: only (re)attaches to the shared model
            Close();
            // Close runs first so the constructor's handlers, or those from an earlier Open, are
            // removed before these are added; otherwise each model change would reach the same
            // handler more than once.
            Model.PropertyChanged += Model_PropertyChanged;
            Model.CreatePrinterStatusChanged += Model_CreatePrinterStatusChanged;
            Model.CreatePrintInterrupt += Model_CreatePrintInterrupt;
        }

        /// <summary>
        /// After this, model changes no longer reach this instance's events until Open is called
        /// again, whether or not the constructor's subscriptions were still in place.
        /// </summary>
        public void Close()
        {
            //fake printer: only detaches from the shared model
            Model.PropertyChanged -= Model_PropertyChanged;
            Model.CreatePrinterStatusChanged -= Model_CreatePrinterStatusChanged;
            Model.CreatePrintInterrupt -= Model_CreatePrintInterrupt;
        }

        #endregion IPrinterCommunication Members
        #region Private Methods

        /// <summary>
        /// The null check stops a model change with no subscribers from raising a
        /// NullReferenceException; the other Fire methods follow the same pattern.
        /// </summary>
        private void FireBatterChargedPercentageChanged()
        {
            if (OnBatteryChargedPercentageChanged != null)
            {
                OnBatteryChargedPercentageChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises OnBatteryStatusChanged even though the method name says charging status.
        /// </summary>
        private void FireChargingStatusChanged()
        {
            if (OnBatteryStatusChanged != null)
            {
                OnBatteryStatusChanged(this, EventArgs.Empty);
            }
        }

        private void FireCassetteChanged()
        {
            if (OnCassetteIdentifierChanged != null)
                OnCassetteIdentifierChanged(this, EventArgs.Empty);
        }

        private void FirePrinterException()
        {
            if (OnPrinterException != null)
                OnPrinterException(this, EventArgs.Empty);
        }

        /// <summary>
        /// Turns one changed model property into a single-item status list. The property name and
        /// the status kind do not always match, for example CassettePresenceStatus maps to
        /// CassettePresence and PrintHeadTempStatus maps to PrintHeadTemperature.
        /// </summary>
        private void FirePrinterStatusChanged(string statusName)
        {
            if (OnPrinterStatusChanged != null)
            {
                List<PrinterStatusItem> statusItems = new List<PrinterStatusItem>();

                PrinterStatusItem item = null;
                switch (statusName)
                {
                    case "PowerStatus":
                        item = new PrinterStatusItem(EPrintStatusItem.PowerStatus, Model.PowerStatus);
                        break;
                    case "CassetteDoorStatus":
                        item = new PrinterStatusItem(EPrintStatusItem.CassetteDoorStatus, Model.CassetteDoorStatus);
                        break;
                    case "CassettePresenceStatus":
                        item = new PrinterStatusItem(EPrintStatusItem.CassettePresence, Model.CassettePresenceStatus);
                        break;
                    case "PrintHeadTempStatus":
                        item = new PrinterStatusItem(EPrintStatusItem.PrintHeadTemperature, Model.PrintHeadTempStatus);
                        break;
                    case "CutterStatus":
                        item = new PrinterStatusItem(EPrintStatusItem.CutterStatus, Model.CutterStatus);
                        break;
                    case "LabelStatus":
                        item = new PrinterStatusItem(EPrintStatusItem.LabelStatus, Model.LabelStatus);
                        break;
                    case "CassetteMemoryStatus":
                        item = new PrinterStatusItem(EPrintStatusItem.CassetteMemoryStatus, Model.CassetteMemoryStatus);
                        break;
                    case "PrintStatus":
                        item = new PrinterStatusItem(EPrintStatusItem.PrintStatus, Model.PrintStatus);
                        break;
                    case "ExtPowerSupplyStatus":
                        item = new PrinterStatusItem(EPrintStatusItem.ExternalPowerSupplyStatus, Model.ExtPowerSupplyStatus);
                        break;
                    case "BatteryStatus":
                        item = new PrinterStatusItem(EPrintStatusItem.BatteryStatus, Model.BatteryStatus);
                        break;
                    case "ChargingStatus":
                        item = new PrinterStatusItem(EPrintStatusItem.ChargingStatus, Model.ChargingStatus);
                        break;
                    // Any other name ending in "Status" leaves item null.
                    default:
                        break;
                }

                // Without a match nothing is raised, so subscribers never receive an empty list
                // from this path.
                if (item != null) {
                    statusItems.Add(item);
                    var statusArgs = new PrinterStatusEventArgs(statusItems);
                    OnPrinterStatusChanged(this, statusArgs);
                }

            }
        }

        /// <summary>
        /// Builds the same arguments as Model_CreatePrintInterrupt, from the model's current
        /// interrupt values.
        /// </summary>
        private void FirePrintInterrupt()
        {
            if (OnPrintInterrupt != null)
            {
                OnPrintInterrupt(this, new PrintInterruptEventArgs(Model.PrintInterruptIssue, Model.PageNumberToResume));
            }
        }

        /// <summary>
        /// Raises OnUsbPrinterDisconnect with empty arguments.
        /// </summary>
        private void FireUSBPrinterDisconnectChanged()
        {
            if (OnUsbPrinterDisconnect != null)
            {
                OnUsbPrinterDisconnect(this, EventArgs.Empty);
            }
        }

        #endregion Private Methods

    }


    /// <summary>
    /// Inert adapter that keeps no connection and no model: every command returns straight away and
    /// every query returns a fixed value.
    /// </summary>
    public class DummyPrinterCommStrategy : IPrinterCommunicationAdapter, ILegacyPrinterComAdapter
    {
        #region IPrinterCommunication Members

        /// <summary>
        /// Each call returns a new empty list, so callers can change it without affecting later
        /// calls.
        /// </summary>
        public System.Collections.Generic.List<PrinterStatusItem> GetPrinterStatus()
        {
            return new System.Collections.Generic.List<PrinterStatusItem>();
        }

        public System.Collections.Generic.List<PrinterStatusItem> GetFilteredPrinterErrorStatus()
        {
            return new System.Collections.Generic.List<PrinterStatusItem>();
        }


        public void ResumePrinting()
        {

        }


        public void ClearErrors()
        {
        }

        public void FeedForward()
        {
        }

        public void CutLabel()
        {

        }

        public void SetCutterMode(TapeCutMode? mode)
        {
        }

        public void Reboot()
        {

        }

        /// <summary>
        /// Returns the same fixed id as FakeCommunicationLibrary.GetDeviceId.
        /// </summary>
        public string GetDeviceID()
        {
            return "FakePrinter";
        }

        /// <summary>
        /// Both outputs are set to empty strings, not null.
        /// </summary>
        public void GetVersions(out string overallVersion, out string firmwareVersion)
        {
            overallVersion = string.Empty;
            firmwareVersion = string.Empty;
        }

        /// <summary>
        /// With no cassette detection supported, there is never an inserted cassette to report.
        /// </summary>
        public DZConsumable InsertedCassette { get { return null; } }

        public bool IsCassetteDetectionSupported { get { return false; } }

        #endregion IPrinterCommunication Members

        public string GetCurrentPrinterNameUIThread()
        {
            return "";
        }

        /// <summary>
        /// An auto-property and the only state this class stores, together with IsPrinterConnected;
        /// both start as false.
        /// </summary>
        public bool IsSelectedPrinter
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the printer is connected.
        /// </summary>
        public bool IsPrinterConnected
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the battery charged percentage.
        /// </summary>
        public int BatteryChargedPercentage
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets the battery status.
        /// </summary>
        public EBatteryStatus BatteryStatus
        {
            // Unknown, while the charged percentage is 0 and the charged level is eHigh. These
            // defaults are not consistent with one another, so callers should not derive one from
            // another.
            get { return EBatteryStatus.Unknown; }
        }

        /// <summary>
        /// Gets the charging status.
        /// </summary>
        public EChargingStatus ChargingStatus
        {
            get { return EChargingStatus.Idle; }
        }

        /// <summary>
        /// Gets the external power status.
        /// </summary>
        public EExternalPowerSupplyStatus ExternalPowerStatus
        {
            get { return EExternalPowerSupplyStatus.NoPower; }
        }

        /// <summary>
        /// Gets the battery charged level. 
        /// </summary>
        public virtual EBatteryChargedLevel BatteryChargedLevel
        {
            // Virtual, so a subclass can report a different level.
            get { return EBatteryChargedLevel.eHigh; }
        }


        /// <summary>
        /// Each getter in this group returns a new empty list, so there are no files to show.
        /// </summary>
        public System.Collections.Generic.IList<FileType> JobFiles
        {
            get { return new System.Collections.Generic.List<FileType>(); }
        }

        public System.Collections.Generic.IList<FileType> ImageFiles
        {
            get { return new System.Collections.Generic.List<FileType>(); }
        }

        public System.Collections.Generic.IList<FileType> TemplateFiles
        {
            get { return new System.Collections.Generic.List<FileType>(); }
        }

        /// <summary>
        /// Reports one kilobyte free and none used, regardless of any drive.
        /// </summary>
        public ulong FreeSpaceKB { get { return 1; } }

        public ulong UsedSpaceKB { get { return 0; } }

        public bool IsTapePrinter { get { return false; } }

        public void Refresh()
        {
        }

        /// <summary>
        /// The setter is private and nothing in this class assigns it, so it always reads null.
        /// </summary>
        public PrinterMemoryChangedEvent PrinterMemoryChangedEvent { get; private set; }

        /// <summary>
        /// Returns null rather than an empty list, as does LoadFileCompleted, so callers must check
        /// for null.
        /// </summary>
        public System.Collections.Generic.IList<string> SupportTemplateTypes { get { return null; } }

        public LegacyPrinterLoadFileCompletedEvent LoadFileCompleted { get { return null; } }
    }

}
