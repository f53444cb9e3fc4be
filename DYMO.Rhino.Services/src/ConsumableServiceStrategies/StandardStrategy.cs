/*
 * The standard consumable strategy wraps a cassette change in bulk-change begin and end events,
 * logs the change, stores the chosen label ID, and filters a printer's consumables by layout and
 * exclusion lists for an editor. PreCassetteChanged and PostCassetteChanged both compare against
 * the consumable remembered from the last post call, so change events fire only when the value
 * differs. While a job file that changes editors is loading, which is tracked through the loading
 * and loaded events, no change events are published. The stored setting and the remembered
 * consumable are still updated during that time.
 */
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.Settings;
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;

namespace DYMO.Rhino.Services.ConsumableServiceStrategies
{
    [Export(typeof(IConsumableServiceStrategy))]
    public class StandardStrategy : IConsumableServiceStrategy
    {
        /// <summary>
        /// Set at the end of every PostCassetteChanged, including to null. Comparisons with it are
        /// by reference because the operands are interface-typed.
        /// </summary>
        IConsumable _lastConsumable;
        /// <summary>
        /// True between a JobFileLoadingEvent and a JobFileLoadedEvent that carry changingEditors
        /// as true; events carrying false leave it untouched.
        /// </summary>
        bool _isJobfileChangingEditors;
        IEventAggregator _eventAggregator;

        #region Imports
        [Import]
        IDYMOLogging Logger { get; set; }
        [Import]
        IApplicationSettings AppSettingsService { get; set; }

        [Import]
        IEventAggregator EventAggregator
        {
            get { return this._eventAggregator; }
            set
            {
                _eventAggregator = value;
                // Subscribing in the setter means the handlers are attached whether the aggregator
                // arrives through the MEF import or through the two-argument constructor.
                _eventAggregator.GetEvent<JobFileLoadingEvent>().Subscribe(HandleJobFileLoading);

                _eventAggregator.GetEvent<JobFileLoadedEvent>().Subscribe(HandleJobFileLoaded);
            }
        }
        #endregion

        public StandardStrategy()
        {

        }

        public StandardStrategy(IDYMOLogging log, IEventAggregator agg)
        {
            Logger = log;
            EventAggregator = agg;
        }

        private void HandleJobFileLoading(bool changingEditors)
        {
            if (changingEditors)
            {
                _isJobfileChangingEditors = true;
            }
        }

        private void HandleJobFileLoaded(bool changingEditors)
        {
            if (changingEditors)
            {
                _isJobfileChangingEditors = false;
            }
        }

        #region IConsumableServiceStrategy

        public EConsumableStrategyType StrategyType
        {
            get { return EConsumableStrategyType.Standard; }
        }

        public void PreCassetteChanged(IConsumable value)
        {
            if (!_isJobfileChangingEditors)
            {
                if (_lastConsumable != value)
                {
                    // The begin event goes out before the change-initiated event, and
                    // PostCassetteChanged later publishes the changed event and then the matching
                    // end. Subscribers therefore see a bracketed bulk change whenever both calls
                    // see the same new value.
                    EventAggregator.GetEvent<ConsumableBulkChangeBeginEvent>().Publish(true);
                    EventAggregator.GetEvent<ConsumableChangeInitiatedEvent>().Publish(value);
                }
            }
        }

        public void PostCassetteChanged(IConsumable value, System.Action marginCallback)
        {
            if (value != null)
            {
                string logMessage = string.Format("Label SKU changed to: {0}", value.DisplayName);
                Logger.Info(logMessage);

                // The callback runs only for a non-null value, and it runs before the changed and
                // end events are published.
                if (marginCallback != null)
                {
                    marginCallback();
                }
            }

            if (!_isJobfileChangingEditors)
            {
                if (_lastConsumable != value)
                {
                    EventAggregator.GetEvent<ConsumableChangedEvent>().Publish(value);
                    EventAggregator.GetEvent<ConsumableBulkChangeEndEvent>().Publish(true);
                }
            }

            //Cache the current value for the cassette
            if (AppSettingsService != null && value != null)
            {
                // The label ID is saved even while a job file is changing editors; a null value
                // leaves the stored selection as it was.
                AppSettingsService.SetValue(SettingsKeys.INI_CASSETTE_SELECTION, value.LabelID);
            }

            _lastConsumable = value;
        }

        public ObservableCollection<IConsumable> GetAvailableSKUsForEditor(ILabelType type, IGenericPrinter<IConsumable> printer)
        {
            ELabelLayoutType labelLayoutType = type.LabelLayout;

            // On a sheet printer, a RhinoNewAddress layout is matched as
            // LabelWriterRhinoScriptAddress instead.
            if ((printer is ISheetPrinter) && (type.LabelLayout == ELabelLayoutType.RhinoNewAddress))
                labelLayoutType = ELabelLayoutType.LabelWriterRhinoScriptAddress;

            // A consumable passes only if all of these hold: it has paper info; its layout type is
            // contained in the possibly remapped layout flags; its LabelID is not in ExcludedSKUs;
            // and the printer's DriverName is not in ExcludedPrinters. Because HasFlag is used, a
            // composite layout value accepts any consumable whose layout bits are all inside it,
            // and a consumable with a zero layout type always passes that test.
            IEnumerable<IConsumable> skus = from IConsumable sku in printer.CompatibleConsumables
                                            where sku.InternalPaperInfo != null
                                            && (type == null || (labelLayoutType).HasFlag(sku.LabelLayoutType))
                                            && (type == null || type.ExcludedSKUs.Contains(sku.LabelID) != true)
                                            && type.ExcludedPrinters.Contains(printer.DriverName) != true
                                            select sku;

            ObservableCollection<IConsumable> results = new ObservableCollection<IConsumable>();
            foreach (IConsumable sku in skus)
            {
                results.Add(sku);
            }

            return results;
        }
        #endregion
    }
}
