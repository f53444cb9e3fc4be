/*
 * A consumable strategy exported through MEF for preview use. It does nothing before a cassette
 * change and announces the new consumable on the event aggregator afterwards. For an editor, it
 * offers every compatible consumable that has paper information, with no layout or exclusion
 * filtering.
 */
using DYMO.DLS.Runtime;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Printing;

namespace DYMO.Rhino.Services.ConsumableServiceStrategies
{
    [Export(typeof(IConsumableServiceStrategy))]
    public class PreviewStrategy : IConsumableServiceStrategy
    {
        IEventAggregator _eventAggregator;

        #region Import
        [Import]
        IEventAggregator EventAggregator
        {
            get { return this._eventAggregator; }
            set
            {
                _eventAggregator = value;
            }
        }
        [Import]
        ISKUService ConsumableService { get; set; }
        #endregion

        #region IConsumableServiceStrategy

        public EConsumableStrategyType StrategyType
        {
            get { return EConsumableStrategyType.Preview; }
        }


        public void PreCassetteChanged(IConsumable value)
        {
            return;
        }

        public void PostCassetteChanged(IConsumable value, System.Action marginCallback)
        {
            // The margin callback is ignored here, and the value is published even when it is null
            // or unchanged, so subscribers to AppSelectionCassetteChangedEvent see every call.
            EventAggregator.GetEvent<AppSelectionCassetteChangedEvent>().Publish(value);
        }

        public ObservableCollection<IConsumable> GetAvailableSKUsForEditor(ILabelType type, IGenericPrinter<IConsumable> printer)
        {
            // Consumables without InternalPaperInfo are dropped; the label type is not consulted,
            // so the result depends only on the printer's compatible consumables.
            IEnumerable<IConsumable> skus = from IConsumable sku in printer.CompatibleConsumables
                                            where sku.InternalPaperInfo != null
                                            select sku;

            // A new collection is built on every call, so adding to or removing from it does not
            // affect printer.CompatibleConsumables.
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
