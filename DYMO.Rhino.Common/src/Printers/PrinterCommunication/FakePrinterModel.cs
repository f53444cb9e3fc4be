/*
 * Holds the settings and status values of a simulated printer in one shared, lazily created
 * instance, so every caller reads and writes the same state. Most printer conditions come as a
 * pair: a plain send flag, and a status value whose setter raises a property-change notification
 * only when the value changes. Library folder paths are kept in application settings and fall back
 * to a per-user folder when unset. The cassette selection is filled on first read from the SKU
 * service's current SKU and keeps CassetteIdentifier in step with it. The two events fire only
 * when a caller invokes the matching Throw method.
 */
using System;
using System.IO;
using DYMO.DLS.Runtime;
using DYMO.Printer.Communication.Base;
using DYMO.Printer.Communication.Base.Enums;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.WPFCommon.MVVM.Models;
using Microsoft.Practices.ServiceLocation;

namespace DYMO.Rhino.Common.Printers.PrinterCommunication
{
    public class FakePrinterModel : BaseModel
    {
        /// <summary>
        /// Backing field for Instance; null until the first read of Instance creates the object.
        /// </summary>
        private static FakePrinterModel _instance;
        /// <summary>
        /// Protected so derived types can reach the cached service; it stays null until SKUService
        /// is first read.
        /// </summary>
        protected ISKUService _skuService;
        
        /// <summary>
        /// Starting identifier reported until a cassette is selected; the first read of
        /// SelectedCassette or any set of it overwrites this value.
        /// </summary>
        private string _cassetteIdentifier = "VinylWhtOnGrn19mm";

        /// <summary>
        /// Starts at 100; BatteryChargedPercentage accepts any int without clamping it.
        /// </summary>
        private int _batteryPercentage = 100;

        /// <summary>
        /// Each send flag is a plain field with no change notification, and nothing in this class
        /// reads it; it sits beside the status value it is paired with.
        /// </summary>
        private bool _sendBatteryStatus;
        private EBatteryStatus _batteryStatus = EBatteryStatus.NoBattery;

        private bool _sendChargingStatus;
        private EChargingStatus _chargingStatus = EChargingStatus.Idle;

        private bool _sendPowerStatus;
        /// <summary>
        /// Status fields without an initializer start at their enum's zero value.
        /// </summary>
        private EPowerStatus _powerStatus;

        private bool _sendCassetteDoorStatus;
        private ECassetteDoorStatus _cassetteDoorStatus;

        private bool _sendCassettePresenceStatus;
        private ECassettePresence _cassettePresenceStatus = ECassettePresence.Yes;
        
        private bool _sendPrintHeadTempStatus;
        private EPrintHeadTemperature _printHeadTempStatus;

        private bool _sendLabelStatus;
        private ELabelStatus _labelStatus;

        private bool _sendCutterStatus;
        private ECutterStatus _cutterStatus;

        private bool _sendCassetteMemoryStatus;
        private ECassetteMemoryStatus _cassetteMemoryStatus;

        private bool _sendPrintStatus;
        private EPrintStatus _printStatus;

        private bool _sendExtPowerSupplyStatus;
        private EExternalPowerSupplyStatus _extPowerSupplyStatus = EExternalPowerSupplyStatus.Power;

        /// <summary>
        /// Unlike the statuses above, the interrupt issue has no send flag.
        /// </summary>
        private EPrintInterruptIssue _printInterruptIssue;
        
        /// <summary>
        /// Cassette list offered for selection; the model never fills it itself, so it stays null
        /// until a caller assigns it.
        /// </summary>
        private PrinterPapers<DZConsumable> _cassettes;
        private DZConsumable _selectedCassette;

        /// <summary>
        /// Private so that Instance is the only way to get the object; the settings service is
        /// resolved here, so the service locator must be configured before Instance is first read.
        /// </summary>
        private FakePrinterModel()
        {
            ApplicationSettings = ServiceLocator.Current.GetInstance<IApplicationSettings>();
        }

        public static FakePrinterModel Instance
        {
            get
            {
                // The first read creates the object, and every later read returns that same
                // object.
                if (_instance == null)
                {
                    _instance = new FakePrinterModel();
                }
                return _instance;
            }
        }

        private IApplicationSettings ApplicationSettings { get; set; }

        protected ISKUService SKUService
        {
            get
            {
                if (_skuService == null)
                {
                    // Resolved on first use and then cached, so the service is only required once
                    // a cassette is read.
                    _skuService = ServiceLocator.Current.GetInstance<ISKUService>();
                }
                return _skuService;
            }
        }

        /// <summary>
        /// These events are not raised by any property setter; they fire only through
        /// ThrowCreatePrinterStatusChanged and ThrowCreatePrintInterrupt below.
        /// </summary>
        public event EventHandler CreatePrinterStatusChanged;
        public event EventHandler CreatePrintInterrupt;

        public void ThrowCreatePrinterStatusChanged()
        {
            // With no subscribers the call does nothing.
            if (CreatePrinterStatusChanged != null)
            {
                CreatePrinterStatusChanged(this, EventArgs.Empty);
            }
        }

        public void ThrowCreatePrintInterrupt()
        {
            if (CreatePrintInterrupt != null)
            {
                CreatePrintInterrupt(this, EventArgs.Empty);
            }
        }

        public string ImageLibraryPath
        {
            // Reads the setting on every get, so a value stored by the setter takes effect on the
            // next read.
            get { return LibraryPath("FakePrinterImageLibraryPath", "Images"); }
            set
            {
                // Stores the value as given without creating the folder; storing an empty value
                // makes the getter fall back to the default folder again.
                ApplicationSettings.SetStringValue("FakePrinterImageLibraryPath", value);
                OnPropertyChanged("ImageLibraryPath");
            }
        }

        public string JobFileLibraryPath
        {
            get { return LibraryPath("FakePrinterJobFileLibraryPath", "JobFiles"); }
            set
            {
                ApplicationSettings.SetStringValue("FakePrinterJobFileLibraryPath", value);
                OnPropertyChanged("JobFileLibraryPath");
            }
        }

        public string TemplateLibraryPath
        {
            get { return LibraryPath("FakePrinterTemplateLibraryPath", "Templates"); }
            set
            {
                ApplicationSettings.SetStringValue("FakePrinterTemplateLibraryPath", value);
                OnPropertyChanged("TemplateLibraryPath");
            }
        }
        
        /// <summary>
        /// An unset library path falls back to a folder of the simulated printer under local
        /// application data, e.g. ...\DYMO\FakePrinter\Templates, created on first use.
        /// </summary>
        private string LibraryPath(string settingKey, string folderName)
        {
            // Null and empty settings both count as unset.
            string path = ApplicationSettings.GetStringValue(settingKey);
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DYMO", "FakePrinter", folderName);
                // Only the fallback folder is created, and CreateDirectory does nothing if it
                // already exists; a configured path is returned unchecked.
                Directory.CreateDirectory(path);
            }
            return path;
        }

        /// <summary>
        /// The printer type the simulated printer reports; the model of the printer selected last.
        /// </summary>
        public string PrinterType { get; set; }

        /// <summary>
        /// File name of the last update applied to the simulated printer.
        /// </summary>
        public string AppliedUpdate { get; set; }

        /// <summary>
        /// The page a print interrupt asks to resume from.
        /// </summary>
        public int PageNumberToResume { get; set; } = 1;

        public string CassetteIdentifier
        {
            get { return _cassetteIdentifier; }
            set
            {
                // Unlike the status properties, this notifies on every set, even when the value is
                // unchanged.
                _cassetteIdentifier = value;
                OnPropertyChanged("CassetteIdentifier");
            }
        }

        public int BatteryChargedPercentage
        {
            get { return _batteryPercentage; }
            set
            {
                // The guard skips notification when the value is unchanged, e.g. setting 100 while
                // at 100 raises nothing; 150 or -5 would still be stored and notified.
                if (value != _batteryPercentage)
                {
                    _batteryPercentage = value;
                    OnPropertyChanged("BatteryChargedPercentage");
                }
            }
        }

        public bool SendBatteryStatus
        {
            get { return _sendBatteryStatus; }
            // Plain set with no notification, so bindings do not see changes made from code.
            set { _sendBatteryStatus = value; }
        }

        public EBatteryStatus BatteryStatus
        {
            get { return _batteryStatus; }
            set
            {
                // All status setters follow this pattern: store and notify only on an actual
                // change.
                if (_batteryStatus != value)
                {
                    _batteryStatus = value;
                    OnPropertyChanged("BatteryStatus");
                }
            }
        }

        public bool SendChargingStatus
        {
            get { return _sendChargingStatus; }
            set { _sendChargingStatus = value; }
        }

        public EChargingStatus ChargingStatus
        {
            get { return _chargingStatus; }
            set
            {
                if (_chargingStatus != value)
                {
                    _chargingStatus = value;
                    OnPropertyChanged("ChargingStatus");
                }
            }
        }

        public bool SendPowerStatus
        {
            get { return _sendPowerStatus; }
            set { _sendPowerStatus = value; }
        }

        public EPowerStatus PowerStatus
        {
            get { return _powerStatus; }
            set
            {
                if (_powerStatus != value)
                {
                    _powerStatus = value;
                    OnPropertyChanged("PowerStatus");
                }
            }
        }

        public bool SendCassetteDoorStatus
        {
            get { return _sendCassetteDoorStatus; }
            set { _sendCassetteDoorStatus = value; }
        }

        public ECassetteDoorStatus CassetteDoorStatus
        {
            get
            {
                return _cassetteDoorStatus;
            }
            set
            {
                // Setting the current door status again leaves the field as it is and raises no
                // event.
                if (_cassetteDoorStatus != value)
                {
                    _cassetteDoorStatus = value;
                    OnPropertyChanged("CassetteDoorStatus");
                }
            }
        }

        public bool SendCassettePresenceStatus
        {
            get { return _sendCassettePresenceStatus; }
            set { _sendCassettePresenceStatus = value; }
        }
 
        public ECassettePresence CassettePresenceStatus
        {
            get { return _cassettePresenceStatus; }
            set
            {
                if (_cassettePresenceStatus != value)
                {
                    _cassettePresenceStatus = value;
                    OnPropertyChanged("CassettePresenceStatus");
                }
            }
        }

        public bool SendPrintHeadTempStatus
        {
            get { return _sendPrintHeadTempStatus; }
            set { _sendPrintHeadTempStatus = value; }
        }
        
        public EPrintHeadTemperature PrintHeadTempStatus
        {
            get { return _printHeadTempStatus; }
            set
            {
                if (_printHeadTempStatus != value)
                {
                    _printHeadTempStatus = value;
                    OnPropertyChanged("PrintHeadTempStatus");
                }
            }
        }
        
        public bool SendLabelStatus
        {
            get { return _sendLabelStatus; }
            set { _sendLabelStatus = value; }
        }
       
        public ELabelStatus LabelStatus
        {
            get { return _labelStatus; }
            set
            {
                if (_labelStatus != value)
                {
                    _labelStatus = value;
                    OnPropertyChanged("LabelStatus");
                }
            }
        }
        
        public bool SendCutterStatus
        {
            get { return _sendCutterStatus; }
            set { _sendCutterStatus = value; }
        }
      
        public ECutterStatus CutterStatus
        {
            get { return _cutterStatus; }
            set
            {
                if (_cutterStatus != value)
                {
                    _cutterStatus = value;
                    OnPropertyChanged("CutterStatus");
                }
            }
        }

        public bool SendCassetteMemoryStatus
        {
            get { return _sendCassetteMemoryStatus; }
            set { _sendCassetteMemoryStatus = value; }
        }

        public ECassetteMemoryStatus CassetteMemoryStatus
        {
            get { return _cassetteMemoryStatus; }
            set
            {
                if (_cassetteMemoryStatus != value)
                {
                    _cassetteMemoryStatus = value;
                    OnPropertyChanged("CassetteMemoryStatus");
                }
            }
        }

        public bool SendPrintStatus
        {
            get { return _sendPrintStatus; }
            set { _sendPrintStatus = value; }
        }
        
        public EPrintStatus PrintStatus
        {
            get { return _printStatus; }
            set
            {
                if (_printStatus != value)
                {
                    _printStatus = value;
                    OnPropertyChanged("PrintStatus");
                }
            }
        }

        public bool SendExtPowerSupplyStatus
        {
            get { return _sendExtPowerSupplyStatus; }
            set { _sendExtPowerSupplyStatus = value; }
        }        

        public EExternalPowerSupplyStatus ExtPowerSupplyStatus
        {
            get { return _extPowerSupplyStatus; }
            set
            {
                // Starts at the initialized external-power value, so the first set to that same
                // value raises no notification.
                if (_extPowerSupplyStatus != value)
                {
                    _extPowerSupplyStatus = value;
                    OnPropertyChanged("ExtPowerSupplyStatus");
                }
            }
        }

        public EPrintInterruptIssue PrintInterruptIssue
        {
            get { return _printInterruptIssue; }
            set
            {
                // Changed separately from the events; setting this does not raise
                // CreatePrintInterrupt.
                if (_printInterruptIssue != value)
                {
                    _printInterruptIssue = value;
                    OnPropertyChanged("PrintInterruptIssue");
                }
            }
        }

        public PrinterPapers<DZConsumable> Cassettes
        {
            get { return _cassettes; }

            set
            {
                // Notifies on every assignment, including the same list object again.
                _cassettes = value;
                OnPropertyChanged("Cassettes");
            }
        }

        public DZConsumable SelectedCassette
        {
            get
            {
                // try and get current sku if one is not selected
                if (_selectedCassette == null)
                {
                    // If the current SKU is not a DZConsumable, the cast gives null and the field
                    // stays null, so the next read asks the service again.
                    _selectedCassette = SKUService.CurrentSKU as DZConsumable;
                    // The identifier is taken from the service's SKU even when the cast failed, so
                    // it can name a SKU while SelectedCassette returns null.
                    CassetteIdentifier = SKUService.CurrentSKU.SKU;
                }
                return _selectedCassette;
            }
            set
            {
                _selectedCassette = value;
                // Clearing the selection with null sets the identifier to an empty string; the
                // CassetteIdentifier notification fires before the one for SelectedCassette.
                CassetteIdentifier = value != null ? value.SKU : string.Empty;
                OnPropertyChanged("SelectedCassette");
            }
        }
    }
}
