using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using DYMO.Common.PrinterSupport;
using DYMO.DLS.Common;
using DYMO.DLS.Runtime;
using DYMO.Managed;
using DYMO.Printer.Communication.Base.Enums;
using DYMO.Printer.Communication.Base.Events;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.HelperClasses;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.Printing;
using DYMO.Rhino.Common.Settings;
using DYMO.Rhino.Common.Templates;
using DYMO.Rhino.Services.PrinterServiceStrategies;
using DYMO.Rhino.Services.Resources.LocalizationResources;
using Microsoft.Practices.Prism.Events;

namespace DYMO.Rhino.Services
{
    /// <summary>
    /// The printers the suite prints on and the one it prints on now. The printers are the host's
    /// label printers, each wrapped by the exported printer class of its kind, then a placeholder
    /// of each printer class that no installed printer has. With the fake-printer setting the
    /// printer simulator is listed as an installed XTL printer. Only the current printer's device
    /// is open, so only its status and interrupts reach the event aggregator (PrintStatusChangedEvent,
    /// PrintingInterruptEvent and the other status events). Printing goes through the printing
    /// strategy that serves the current printer.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IPrinterService))]
    public class PrinterService : IPrinterService
    {
        #region Fields

        /// <summary>
        /// Queue name of the printer simulator; it reports itself as this XTL driver.
        /// </summary>
        public const string SIMULATED_PRINTER_NAME = "DYMO XTL 300 Simulator";
        private const string SIMULATED_PRINTER_DRIVER = "DYMO XTL 300";

        private readonly object _sync = new object();
        private readonly DZPrinters _enginePrinters = new DZPrinters();
        private readonly Dictionary<string, IGenericPrinter<IConsumable>> _installedPrinters = new Dictionary<string, IGenericPrinter<IConsumable>>();
        private readonly Dictionary<string, Tuple<Version, Version>> _versions = new Dictionary<string, Tuple<Version, Version>>();
        private readonly Queue<PrintJobCache> _noPrintJobs = new Queue<PrintJobCache>();
        private List<IGenericPrinter<IConsumable>> _printers;
        private IGenericPrinter<IConsumable> _currentPrinter;
        private PrintOptions _currentPrintOptions = new PrintOptions();
        private ObservableCollection<IOfficePrinterDescriptor> _officePrinters;
        private IApplicationSettings _applicationSettings;
        private string _deviceId = string.Empty;

        #endregion

        #region Imports

        [Import]
        private IEventAggregator EventAggregator { get; set; }

        [Import]
        private IDYMOLogging Logger { get; set; }

        /// <summary>
        /// Switching the fake-printer setting adds or removes the printer simulator.
        /// </summary>
        [Import]
        private IApplicationSettings ApplicationSettings
        {
            get { return _applicationSettings; }
            set
            {
                _applicationSettings = value;
                var notifying = value as INotifyPropertyChanged;
                if (notifying != null)
                {
                    notifying.PropertyChanged += HandleSettingChanged;
                }
            }
        }

        [Import]
        private Lazy<ISKUService> ConsumableService { get; set; }

        /// <summary>
        /// One instance of each printer class: a placeholder printer, and the class's test of
        /// which installed printers are of its kind.
        /// </summary>
        [ImportMany(typeof(IGenericPrinter<IConsumable>))]
        private IEnumerable<Lazy<IGenericPrinter<IConsumable>>> PrinterClasses { get; set; }

        [ImportMany]
        private IEnumerable<Lazy<IPrintingStrategy>> Strategies { get; set; }

        #endregion

        #region Printers

        public List<IGenericPrinter<IConsumable>> Printers
        {
            get
            {
                lock (_sync)
                {
                    if (_printers == null)
                    {
                        UpdatePrinters();
                    }
                    return _printers;
                }
            }
        }

        /// <summary>
        /// Setting a printer opens its device and closes the previous printer's, then publishes
        /// PrinterChangedEvent. Null is ignored.
        /// </summary>
        public IGenericPrinter<IConsumable> CurrentPrinter
        {
            get { return _currentPrinter; }
            set
            {
                if (value == null || value == _currentPrinter)
                {
                    return;
                }
                var previous = _currentPrinter as IPrinterCommunication;
                _currentPrinter = value;
                if (previous != null && previous.CommunicationLibrary != null)
                {
                    previous.CommunicationLibrary.IsSelectedPrinter = false;
                }
                var current = value as IPrinterCommunication;
                _deviceId = string.Empty;
                if (current != null && current.CommunicationLibrary != null)
                {
                    current.CommunicationLibrary.IsSelectedPrinter = true;
                    _deviceId = current.CommunicationLibrary.GetDeviceID();
                }
                Logger.Info(string.Format("Printer changed to: {0} ({1})", value.PrinterName, value.DisplayName));
                EventAggregator.GetEvent<PrinterChangedEvent>().Publish(value);
            }
        }

        public ObservableCollection<IOfficePrinterDescriptor> OfficePrinters
        {
            get { return _officePrinters ?? (_officePrinters = OfficePrinterHelper.GetOfficePrinters()); }
        }

        public IEnumerable<T> GetPrintersByType<T>() where T : IGenericPrinter<IConsumable>
        {
            return Printers.OfType<T>();
        }

        /// <summary>
        /// The printer of that queue name; an installed printer comes before a placeholder.
        /// </summary>
        public IGenericPrinter<IConsumable> GetPrinterByName(string name)
        {
            return Printers.FirstOrDefault(printer => printer.PrinterName == name);
        }

        public IGenericPrinter<IConsumable> FirstConnectedCompatiblePrinter(string cassetteId)
        {
            return Printers.FirstOrDefault(printer => printer.IsConnected && printer.CompatibleConsumables != null
                && printer.CompatibleConsumables.GetCompatibleLabelByName(cassetteId) != null);
        }

        public IGenericPrinter<IConsumable> FirstConnectedCompatiblePrinter(string cassetteId, EConsumableType type)
        {
            return Printers.FirstOrDefault(printer => printer.IsConnected && printer.CompatibleConsumables != null
                && printer.CompatibleConsumables.GetCompatibleLabelByName(cassetteId, type) != null);
        }

        /// <summary>
        /// Keeps the current printer when it takes the cassette; otherwise the first connected
        /// printer that takes it, else the first printer that does. A cassette no printer takes
        /// leaves the current printer.
        /// </summary>
        public void SetPrinterForCassette(IConsumable sku)
        {
            if (sku == null || Takes(CurrentPrinter, sku))
            {
                return;
            }
            IGenericPrinter<IConsumable> printer = FirstConnectedCompatiblePrinter(sku.LabelID, sku.ConsumableType)
                ?? Printers.FirstOrDefault(candidate => Takes(candidate, sku));
            if (printer == null)
            {
                Logger.Warning(string.Format("No printer takes the cassette {0}", sku.LabelID));
                return;
            }
            CurrentPrinter = printer;
        }

        /// <summary>
        /// True when the current printer takes a cassette the template is made for: a die-cut
        /// cassette it names, or a continuous tape of a width it supports.
        /// </summary>
        public bool IsTemplateCompatible(LabelTemplate labelTemplate)
        {
            if (labelTemplate == null || CurrentPrinter == null || CurrentPrinter.CompatibleConsumables == null)
            {
                return false;
            }
            return CurrentPrinter.CompatibleConsumables.Any(cassette => cassette.IsDieCut
                ? labelTemplate.SupportsDieCutCassette(cassette.LabelID)
                : labelTemplate.SupportsContinuousWidth(cassette.LabelWidth));
        }

        /// <summary>
        /// Null when the current printer is not one of the engine's printers.
        /// </summary>
        public Resolution GetCurrentPrinterResolution()
        {
            IDYMOPrinter printer = EnginePrinter(CurrentPrinter);
            return printer == null ? null : printer.Resolution;
        }

        #endregion

        #region Printing

        public PrintOptions CurrentPrintOptions
        {
            get { return _currentPrintOptions; }
            set { _currentPrintOptions = value ?? new PrintOptions(); }
        }

        public bool IsPrintButtonEnabled { get; set; }

        /// <summary>
        /// Hands the current label and print options to the strategy that serves the current
        /// printer. Without a connected current printer or a strategy for it nothing is printed.
        /// </summary>
        public void Print()
        {
            if (CurrentPrinter == null || !CurrentPrinter.IsConnected)
            {
                Logger.Warning("Printing: no connected printer is selected");
                return;
            }
            IPrintingStrategy strategy = StrategyOf(CurrentPrinter);
            if (strategy == null)
            {
                Logger.Warning(string.Format("Printing: no printing strategy serves {0}", CurrentPrinter.DisplayName));
                return;
            }
            strategy.Print(CurrentPrintOptions);
        }

        /// <summary>
        /// A dialog with the choices of CurrentPrintOptions that printing reads: Print makes them
        /// the current options and prints with them; Cancel leaves them as they were.
        /// </summary>
        public void ShowPrintOptions()
        {
            var options = (PrintOptions)CurrentPrintOptions.Clone();
            var copies = new TextBox();
            copies.SetBinding(TextBox.TextProperty, new Binding("CopyCount") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            var print = new Button { Content = MiscLoc.Print, IsDefault = true };
            var dialog = new Window
            {
                Title = MiscLoc.PrintOptions,
                DataContext = options,
                Owner = Application.Current.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                Content = new StackPanel
                {
                    Children =
                    {
                        new TextBlock { Text = MiscLoc.Copies }, copies,
                        OptionBox(MiscLoc.Collate, "IsLabelCollate"),
                        OptionBox(MiscLoc.CutBetweenLabels, "IsLabelCutRequired"),
                        OptionBox(MiscLoc.Mirrored, "IsContentMirrored"),
                        print, new Button { Content = MiscLoc.Cancel, IsCancel = true },
                    },
                },
            };
            print.Click += (sender, e) => dialog.DialogResult = true;
            if (dialog.ShowDialog() == true)
            {
                CurrentPrintOptions = options;
                Print();
            }
        }

        private static CheckBox OptionBox(string text, string property)
        {
            var box = new CheckBox { Content = text };
            box.SetBinding(ToggleButton.IsCheckedProperty, property);
            return box;
        }

        /// <summary>
        /// The jobs of the strategy that keeps them, first the one printing.
        /// </summary>
        public Queue<PrintJobCache> PrintJobCacheQueue
        {
            get
            {
                ISupportsPrintJobCache strategy = Strategies.Select(candidate => candidate.Value).OfType<ISupportsPrintJobCache>().FirstOrDefault();
                return strategy == null ? _noPrintJobs : strategy.PrintJobCacheQueue;
            }
        }

        /// <summary>
        /// Whether the cassette now in the current printer can print the first queued job; false
        /// without a queued job. The strategy looks the job's printer up on the UI thread, so this
        /// is called from another thread.
        /// </summary>
        public bool CheckPrintJobCassetteCompatibility()
        {
            var strategy = StrategyOf(CurrentPrinter) as ISupportsPrintJobCache;
            return strategy != null && strategy.PrintJobCacheQueue.Count > 0 && strategy.CheckPrintJobCassetteCompatibility();
        }

        /// <summary>
        /// True when the statuses report a cassette in the current printer and it is not the job's
        /// cassette: that of the first queued job, or without one the cassette of the label. A
        /// cassette the printer does not know counts as another. False when the printer cannot
        /// tell its cassette or no cassette is reported.
        /// </summary>
        public bool CheckCassetteMismatch(List<PrinterStatusItem> lstPrintStatus)
        {
            bool cassetteReported = lstPrintStatus != null && lstPrintStatus.Any(item => item.StatusItem == EPrintStatusItem.CassettePresence
                && ((ECassettePresence)item.EnumValue == ECassettePresence.Yes || (ECassettePresence)item.EnumValue == ECassettePresence.New));
            var printer = CurrentPrinter as IPrinterCommunication;
            if (!cassetteReported || printer == null || printer.CommunicationLibrary == null
                || !printer.CommunicationLibrary.IsCassetteDetectionSupported)
            {
                return false;
            }
            Queue<PrintJobCache> jobs = PrintJobCacheQueue;
            IConsumable jobCassette = jobs.Count > 0 ? jobs.Peek().Cassette : ConsumableService.Value.RelatedDZSKU;
            if (jobCassette == null)
            {
                return false;
            }
            DZConsumable inserted = printer.CommunicationLibrary.InsertedCassette;
            return inserted == null || inserted.LabelID != jobCassette.LabelID;
        }

        #endregion

        #region Printer versions

        public Version GetPrinterVersion(IGenericPrinter<IConsumable> printer)
        {
            return GetPrinterVersion(printer, false);
        }

        /// <summary>
        /// The device's overall version, read through its communication library; null when the
        /// device is not open.
        /// </summary>
        public Version GetPrinterVersion(IGenericPrinter<IConsumable> printer, bool ignoreCache)
        {
            Tuple<Version, Version> versions = GetVersions(printer, ignoreCache);
            return versions == null ? null : versions.Item1;
        }

        /// <summary>
        /// The major number of the device's firmware version; 0 when it is not known.
        /// </summary>
        public int GetDeviceVersion(IGenericPrinter<IConsumable> printer)
        {
            Tuple<Version, Version> versions = GetVersions(printer, false);
            return versions == null || versions.Item2 == null ? 0 : versions.Item2.Major;
        }

        /// <summary>
        /// The device id the current printer reported when it was chosen; empty when it has no
        /// device.
        /// </summary>
        public string GetCachedDeviceID()
        {
            return _deviceId;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Lists the installed printers that a printer class takes, keeping the wrappers made
        /// before, then a placeholder for each class without one. Once the list exists, changes
        /// are announced, and a current printer that left is replaced by the first connected
        /// printer, else the first that takes the current cassette.
        /// </summary>
        private void UpdatePrinters()
        {
            var printers = new List<IGenericPrinter<IConsumable>>();
            foreach (InstalledPrinter installed in InstalledPrinters())
            {
                IGenericPrinter<IConsumable> printer;
                if (!_installedPrinters.TryGetValue(installed.Name, out printer))
                {
                    printer = CreatePrinter(_enginePrinters.GetPrinter(installed));
                    if (printer == null)
                    {
                        continue;
                    }
                    _installedPrinters[installed.Name] = printer;
                }
                printers.Add(printer);
            }
            foreach (IGenericPrinter<IConsumable> placeholder in PrinterClasses.Select(printerClass => printerClass.Value))
            {
                if (!printers.Any(printer => printer.GetType() == placeholder.GetType()))
                {
                    printers.Add(placeholder);
                }
            }

            List<IGenericPrinter<IConsumable>> previous = _printers;
            _printers = printers;
            if (previous == null)
            {
                return;
            }
            foreach (IGenericPrinter<IConsumable> removed in previous.Except(printers))
            {
                EventAggregator.GetEvent<PrinterDeletedEvent>().Publish(removed);
            }
            foreach (IGenericPrinter<IConsumable> added in printers.Except(previous))
            {
                EventAggregator.GetEvent<PrinterAddedEvent>().Publish(added);
            }
            if (CurrentPrinter != null && !printers.Contains(CurrentPrinter))
            {
                IConsumable cassette = ConsumableService.Value.CurrentSKU;
                CurrentPrinter = printers.FirstOrDefault(printer => printer.IsConnected)
                    ?? printers.FirstOrDefault(printer => cassette != null && Takes(printer, cassette))
                    ?? printers.FirstOrDefault();
            }
        }

        private IEnumerable<InstalledPrinter> InstalledPrinters()
        {
            var installed = PrintingSupportGateway.GetPrinters().ToList();
            if (ApplicationSettings.GetBoolValue(SettingsKeys.USE_FAKE_PRINTER))
            {
                installed.Add(new InstalledPrinter(SIMULATED_PRINTER_NAME, SIMULATED_PRINTER_DRIVER));
            }
            return installed;
        }

        private IGenericPrinter<IConsumable> CreatePrinter(IDYMOPrinter enginePrinter)
        {
            if (enginePrinter is IDYMODZPrinter)
            {
                return CreatePrinter((IDYMODZPrinter)enginePrinter);
            }
            if (enginePrinter is IDYMOLabelWriterPrinter)
            {
                return CreatePrinter((IDYMOLabelWriterPrinter)enginePrinter);
            }
            if (enginePrinter is IDYMOTapePrinter)
            {
                return CreatePrinter((IDYMOTapePrinter)enginePrinter);
            }
            return null;
        }

        /// <summary>
        /// A new printer of the class whose kind the engine's printer is, wrapping it.
        /// </summary>
        private IGenericPrinter<IConsumable> CreatePrinter<U>(U enginePrinter) where U : IDYMOPrinter
        {
            IRuntimePrinter<IConsumable, U> printerClass = PrinterClasses.Select(candidate => candidate.Value)
                .OfType<IRuntimePrinter<IConsumable, U>>()
                .FirstOrDefault(candidate => candidate.IsPrinterTypeOf(enginePrinter));
            return printerClass == null ? null : (IGenericPrinter<IConsumable>)Activator.CreateInstance(printerClass.GetType(), enginePrinter);
        }

        private static IDYMOPrinter EnginePrinter(IGenericPrinter<IConsumable> printer)
        {
            if (printer is IRuntimePrinter<IConsumable, IDYMODZPrinter>)
            {
                return ((IRuntimePrinter<IConsumable, IDYMODZPrinter>)printer).Printer;
            }
            if (printer is IRuntimePrinter<IConsumable, IDYMOLabelWriterPrinter>)
            {
                return ((IRuntimePrinter<IConsumable, IDYMOLabelWriterPrinter>)printer).Printer;
            }
            if (printer is IRuntimePrinter<IConsumable, IDYMOTapePrinter>)
            {
                return ((IRuntimePrinter<IConsumable, IDYMOTapePrinter>)printer).Printer;
            }
            return null;
        }

        private IPrintingStrategy StrategyOf(IGenericPrinter<IConsumable> printer)
        {
            if (!(printer is IXTLPrinter))
            {
                return null;
            }
            return Strategies.Select(strategy => strategy.Value).FirstOrDefault(strategy => strategy.StrategyType == EPrintingStrategyMethod.XTL);
        }

        private static bool Takes(IGenericPrinter<IConsumable> printer, IConsumable sku)
        {
            return printer != null && printer.CompatibleConsumables != null && printer.CompatibleConsumables.IsSKUCompatible(sku.SKU);
        }

        /// <summary>
        /// The overall and firmware versions, kept per printer once read.
        /// </summary>
        private Tuple<Version, Version> GetVersions(IGenericPrinter<IConsumable> printer, bool ignoreCache)
        {
            if (printer == null)
            {
                return null;
            }
            Tuple<Version, Version> versions;
            lock (_versions)
            {
                if (!ignoreCache && _versions.TryGetValue(printer.Id, out versions))
                {
                    return versions;
                }
            }
            var device = printer as IPrinterCommunication;
            string overall = string.Empty;
            string firmware = string.Empty;
            if (device != null && device.CommunicationLibrary != null)
            {
                device.CommunicationLibrary.GetVersions(out overall, out firmware);
            }
            Version overallVersion;
            Version firmwareVersion;
            if (!Version.TryParse(overall, out overallVersion))
            {
                return null;
            }
            Version.TryParse(firmware, out firmwareVersion);
            versions = Tuple.Create(overallVersion, firmwareVersion);
            lock (_versions)
            {
                _versions[printer.Id] = versions;
            }
            return versions;
        }

        private void HandleSettingChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == SettingsKeys.USE_FAKE_PRINTER)
            {
                lock (_sync)
                {
                    if (_printers != null)
                    {
                        UpdatePrinters();
                    }
                }
            }
        }

        #endregion
    }
}
