/*
 * Presents one printer to the UI: its icon, its list order, and its battery and connection state,
 * refreshed through property change notifications. At construction it subscribes to printer
 * changed, connected and disconnected events. The selected flag then controls a second set of
 * subscriptions (cassette, battery level, charging, external power), added when the printer
 * becomes selected and removed when it stops being so. Every handler just calls
 * UpdateBatteryStatus, which makes bindings re-read the computed properties, and those read live
 * values from the printer's communication library, each with a fallback when there is none. A
 * multi-value converter compares a model string with a list item's office printer model.
 */
using System;
using System.Text;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Printer.Communication.Base;
using DYMO.Printer.Communication.Base.Enums;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Printers.PrinterCommunication;

namespace DYMO.Rhino.Common.Printers
{
    public class XTLPrinterDescriptor : BasePrinterDescriptor, IXTLPrinterDescriptor
    {
        private const string MADMAX_ICON = "/Resources/Images/printerIcon_MM.png";
        private const string OPTIMUSPRIME_ICON = "/Resources/Images/printerIcon_OP.png";
        private const string RHINO_ICON = "/Resources/Images/rhino6000.png";
        private const string OFFICEPRINTER_ICON = "/Resources/Images/printer.ico";
        private const string STATUS_BATTERYERROR_ICON = "/Resources/Images/StatusBatteryError.png";
        /// <summary>
        /// The charge-level paths have no extension because GetBatteryChargeIcon appends an
        /// optional charging suffix and then ".png". The other paths are complete.
        /// </summary>
        private const string STATUS_HIGH_CHARGE_ICON = "/Resources/Images/StatusBatteryHigh";
        private const string STATUS_MEDIUM_CHARGE_ICON = "/Resources/Images/StatusBatteryMedium";
        private const string STATUS_LOW_CHARGE_ICON = "/Resources/Images/StatusBatteryLow";
        private const string STATUS_CRITICALLYLOW_CHARGE_ICON = "/Resources/Images/StatusBatteryCriticallyLow";
        private const string STATUS_ZERO_CHARGE_ICON = "/Resources/Images/StatusBatteryZero";
        private const string STATUS_CHARGING = "_charging";
        private const string STATUS_PNG_EXT = ".png";

        /// <summary>
        /// Backing field for IsSelected. It is written only through the property setter so that
        /// subscriptions stay in step with it.
        /// </summary>
        private bool _isSelected;

        #region Constructor/DeConstructor
        public XTLPrinterDescriptor(IGenericPrinter<IConsumable> printer)
        {
            // Initialize runs before anything below reads Printer.
            Initialize(printer);
            // The field already starts false, so this assignment changes nothing and touches no
            // subscriptions.
            IsSelected = false;
            if (Printer is IPrinterCommunication)
            {
                IPrinterCommunicationAdapter comm = CommEnabledPrinter.CommunicationLibrary;
                // A communication-capable printer starts selected if its library reports it as the
                // selected printer; a null library leaves it unselected. Switching to true here
                // adds the selection-only subscriptions.
                IsSelected = comm == null ? false : comm.IsSelectedPrinter;
            }

            // These three subscriptions stay for the descriptor's lifetime, regardless of
            // selection.
            EventAggregator.GetEvent<PrinterChangedEvent>().Subscribe(PrinterChanged);
            EventAggregator.GetEvent<PrinterDisconnectedEvent>().Subscribe(PrinterDisconnectedStatusChangedEvent);
            EventAggregator.GetEvent<PrinterConnectedEvent>().Subscribe(PrinterConnectedStatusChangedEvent);
        }


        private void PrinterChanged(IGenericPrinter<IConsumable> printer)
        {
            // Every descriptor receives each printer-changed event. Only the one whose printer
            // equals the published printer becomes selected, and all others clear their flag.
            // Equals is used, so the printer type's own equality decides.
            if (Printer.Equals(printer))
            {
                IsSelected = true;
                return;
            }

            IsSelected = false;
        }


        private void ManageEventSubscriptions()
        {
            // Runs Unsubscribe when the flag turns false and Subscribe when it turns true. It is
            // called only on an actual change, so the handlers are never subscribed twice in a
            // row.
            if (!IsSelected)
            {
                EventAggregator.GetEvent<InsertedCassetteChangedEvent>().Unsubscribe(HandleInsertedCassetteChangedEvent);
                EventAggregator.GetEvent<BatteryChargedPercentageChangedEvent>().Unsubscribe(HandleBatteryChargedPercentageEvent);
                EventAggregator.GetEvent<ChargingStatusChangedEvent>().Unsubscribe(HandleChargingStatusChangedEvent);
                EventAggregator.GetEvent<ExternalPowerSupplyStatusChangedEvent>().Unsubscribe(HandleExternalPowerStatusChangedEvent);
            }
            else
            {
                EventAggregator.GetEvent<InsertedCassetteChangedEvent>().Subscribe(HandleInsertedCassetteChangedEvent);
                EventAggregator.GetEvent<BatteryChargedPercentageChangedEvent>().Subscribe(HandleBatteryChargedPercentageEvent);
                EventAggregator.GetEvent<ChargingStatusChangedEvent>().Subscribe(HandleChargingStatusChangedEvent);
                EventAggregator.GetEvent<ExternalPowerSupplyStatusChangedEvent>().Subscribe(HandleExternalPowerStatusChangedEvent);
            }
        }

        private bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                // Skips redundant assignments. For example, setting true and then true again
                // subscribes only once.
                if (value != _isSelected)
                {
                    _isSelected = value;
                    ManageEventSubscriptions();
                }
            }
        }
        #endregion

        /// <summary>
        /// Called when printer disconnects from the system
        /// </summary>
        private void PrinterDisconnectedStatusChangedEvent(IGenericPrinter<IConsumable> printer)
        {
            UpdateBatteryStatus();
        }

        /// <summary>
        /// Called when printer connects to the system
        /// </summary>
        private void PrinterConnectedStatusChangedEvent(IGenericPrinter<IConsumable> printer)
        {
            UpdateBatteryStatus();
        }

        /// <summary>
        /// Called when tape has been inserted/removed
        /// </summary>
        private void HandleInsertedCassetteChangedEvent(DZConsumable cassette)
        {
            // The cassette argument is not used; any change triggers a full refresh.
            UpdateBatteryStatus();
        }

        /// <summary>
        /// Called when battery charged level has been changed
        /// </summary>
        private void HandleBatteryChargedPercentageEvent(int percentage)
        {
            UpdateBatteryStatus();
        }

        /// <summary>
        /// Called when battery charging has been changed
        /// </summary>
        private void HandleChargingStatusChangedEvent(EChargingStatus status)
        {
            UpdateBatteryStatus();
        }

        /// <summary>
        /// Called when external power supply has been changed
        /// </summary>
        private void HandleExternalPowerStatusChangedEvent(EExternalPowerSupplyStatus status)
        {
            UpdateBatteryStatus();
        }        

        private IPrinterCommunication CommEnabledPrinter
        {
            get
            {
                // Null when the printer does not implement IPrinterCommunication. The constructor
                // reads this only after checking the type.
                return Printer as IPrinterCommunication;
            }
        }

        /// <summary>
        /// This falls back to NA when there is no library, and HasBatteryError treats that
        /// value as an error.
        /// </summary>
        private EChargingStatus ChargingStatus
        {
            get
            {
                EChargingStatus status = EChargingStatus.NA;
                IPrinterCommunication commEnabledPrinter = Printer as IPrinterCommunication;
                // Both the interface and its library must be present before the library is read.
                if (commEnabledPrinter != null && commEnabledPrinter.CommunicationLibrary != null)
                {
                    status = commEnabledPrinter.CommunicationLibrary.ChargingStatus;
                }
                return status;
            }
        }

        private EBatteryStatus BatteryStatus
        {
            get
            {
                // Unknown when there is no library. HasBatteryError does not treat Unknown as an
                // error.
                EBatteryStatus status = EBatteryStatus.Unknown;
                IPrinterCommunication commEnabledPrinter = Printer as IPrinterCommunication;
                if (commEnabledPrinter != null && commEnabledPrinter.CommunicationLibrary != null)
                {
                    status = commEnabledPrinter.CommunicationLibrary.BatteryStatus;
                }
                return status;
            }
        }

        private EBatteryChargedLevel BatteryChargedLevel
        {
            get
            {
                // eNotUsed when there is no library. GetBatteryChargeIcon maps it, like any
                // unlisted level, to the zero-charge icon.
                EBatteryChargedLevel eBattChargedLevel = EBatteryChargedLevel.eNotUsed;
                IPrinterCommunication commEnabledPrinter = Printer as IPrinterCommunication;
                if (commEnabledPrinter != null && commEnabledPrinter.CommunicationLibrary != null)
                {
                    eBattChargedLevel = commEnabledPrinter.CommunicationLibrary.BatteryChargedLevel;
                }
                return eBattChargedLevel;
            }
        }

        private EExternalPowerSupplyStatus ExternalPowerSupplyStatus
        {
            get
            {
                // Unknown when there is no library, so the charge icon gets no charging suffix.
                EExternalPowerSupplyStatus status = EExternalPowerSupplyStatus.Unknown;
                IPrinterCommunication commEnabledPrinter = Printer as IPrinterCommunication;
                if (commEnabledPrinter != null && commEnabledPrinter.CommunicationLibrary != null)
                {
                    status = commEnabledPrinter.CommunicationLibrary.ExternalPowerStatus;
                }
                return status;
            }           
        }

        /// <summary>
        /// This is always false while disconnected, so the disconnected icon wins over the error
        /// icon. A connected printer with charging status NA reports an error.
        /// </summary>
        public bool HasBatteryError
        {
            get
            {
                bool hasError = false;
                if (IsConnected)
                {
                    EChargingStatus chargingStatus = ChargingStatus;
                    EBatteryStatus battStatus = BatteryStatus;
                    // Example: a connected printer with charging status Charging and battery
                    // status NoBattery gives true. With Charging and any battery status other than
                    // NoBattery or Error, it gives false.
                    hasError = (chargingStatus == EChargingStatus.Error ||
                                  battStatus == EBatteryStatus.NoBattery ||
                                  battStatus == EBatteryStatus.Error ||
                                  chargingStatus == EChargingStatus.NA);
                }
                return hasError;
            }
        }

        public bool IsCharging
        {
            get
            {
                bool isCharging = false;
                // Reports false while disconnected, even if the library says Charging.
                if (IsConnected)
                {
                    isCharging = ChargingStatus == EChargingStatus.Charging;
                }
                return isCharging;
            }
        }

        public ImageSource BatteryStatusIcon
        {
            get
            {
                // A new image is built on each read. BeginInit and EndInit bracket the UriSource
                // assignment, as BitmapImage requires.
                var icon = new BitmapImage();

                icon.BeginInit();

                // Disconnected takes priority, then battery error, then the charge-level icon.
                if (IsConnected)
                {
                    if (HasBatteryError)
                    {
                        icon.UriSource = GetUriSource(STATUS_BATTERYERROR_ICON);
                    }
                    else
                    { 
                        icon.UriSource = GetUriSource(GetBatteryChargeIcon());
                    }
                }
                else
                {
                    icon.UriSource = GetUriSource("/Resources/Images/StatusDisconnected.png");
                }
                icon.EndInit();
                

                return icon;
            }
        }

        public override BitmapImage PrinterIcon
        {
            get
            {
                var icon = new BitmapImage();

                icon.BeginInit();

                // Checks run in order: first an XTL printer with a communication library, split by
                // model string, then a sheet printer, then a tape printer.
                if (Printer is IXTLPrinterWithCommLib)
                {
                    // Compares against the model string that XTL300Printer sets; any other XTL
                    // model gets the other icon.
                    if (Printer.PrinterModel == "DYMO XTL 300")
                    {
                        icon.UriSource = GetUriSource(MADMAX_ICON); 
                    }
                    else
                    {
                        icon.UriSource = GetUriSource(OPTIMUSPRIME_ICON);
                    }
                }
                else if (Printer is ISheetPrinter)
                {
                    icon.UriSource = GetUriSource(OFFICEPRINTER_ICON);
                }
                else if (Printer is IRhinoPrinter)
                {
                    icon.UriSource = GetUriSource(RHINO_ICON);
                }

                icon.EndInit();

                return icon;
            }
        }

        public override int PrinterIndex
        {
            get
            {
                // Sort index: XTL printers with a communication library get 1, and every other
                // printer gets 3.
                if (Printer is IXTLPrinterWithCommLib)
                {
                    return 1;
                }
                else
                {
                    return 3;
                }
            }
        }
        
        public void UpdateBatteryStatus()
        {
            // The notified properties are computed on each read, so raising these names is what
            // makes bindings fetch fresh battery and connection values.
            OnPropertyChanged("BatteryStatusIcon");
            OnPropertyChanged("IsCharging");
            OnPropertyChanged("IsConnected");
            OnPropertyChanged("HasBatteryError");
            OnPropertyChanged("PrinterConnected");
        }

        private String GetBatteryChargeIcon()
        {
            var iconFileName = new StringBuilder();
            // Example: level eMedium with external power status Power gives the medium base path
            // plus "_charging" plus ".png". eNotUsed, or any unlisted level, falls to the
            // zero-charge base.
            switch (BatteryChargedLevel)
            {
                case EBatteryChargedLevel.eHigh:
                    iconFileName.Append(STATUS_HIGH_CHARGE_ICON);
                    break;
                case EBatteryChargedLevel.eMedium:
                    iconFileName.Append(STATUS_MEDIUM_CHARGE_ICON);
                    break;
                case EBatteryChargedLevel.eLow:
                    iconFileName.Append(STATUS_LOW_CHARGE_ICON);
                    break;
                case EBatteryChargedLevel.eCriticallyLow:
                    iconFileName.Append(STATUS_CRITICALLYLOW_CHARGE_ICON);
                    break;
                default:
                    iconFileName.Append(STATUS_ZERO_CHARGE_ICON);
                    break;
            }
            // The charging suffix depends on external power, not on ChargingStatus.
            if (ExternalPowerSupplyStatus.Equals(EExternalPowerSupplyStatus.Power))
            {
                iconFileName.Append(STATUS_CHARGING);
            }
            iconFileName.Append(STATUS_PNG_EXT);
            return iconFileName.ToString();
        }
    }

    /// <summary>
    /// Returns true when values[0], a model string, equals the Model of the office printer
    /// descriptor held as Content of the ListViewItem in values[1]. Both values must have these
    /// types, or the direct casts throw InvalidCastException.
    /// </summary>
    [ValueConversion(typeof(string), typeof(OfficePrinterDescriptor))]
    public class ComparePrinterConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {

            var model = (string)values[0];

            var printer = ((OfficePrinterDescriptor)((System.Windows.Controls.ListViewItem)values[1]).Content).Model;

            if (model == printer)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: converting back always throws.
            throw new NotSupportedException();
        }
    }


}
