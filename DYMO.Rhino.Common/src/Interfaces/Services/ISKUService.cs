using System.Collections.Generic;
using System.Collections.ObjectModel;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Cassettes;
using DYMO.Rhino.Common.Enums;

namespace DYMO.Rhino.Common.Interfaces.Services
{
    /// <summary>
    /// The cassettes (SKUs) known to the application, those the current printer and label type
    /// allow, and the one in use.
    /// </summary>
    public interface ISKUService
    {
        #region Properties

        ConsumableList<IConsumable> AllSKUs { get; }

        ObservableCollection<IConsumable> AvailableSKUs { get; }

        ObservableCollection<IConsumable> RecentSKUs { get; }

        ObservableCollection<ISheetConsumable> AllSheet { get; }

        IDZConsumable RelatedDZSKU { get; set; }

        IConsumable CurrentSKU { get; set; }

        Thickness CurrentMargin { get; }

        /// <summary>
        /// The cassette that is currently inserted in the printer, if any.
        /// </summary>
        IDZConsumable CassetteInPrinter { get; }

        #endregion Properties

        #region Methods

        ObservableCollection<IConsumable> GetAvailableSKUsForEditor(ILabelType type, IGenericPrinter<IConsumable> printer);

        ObservableCollection<IConsumable> GetAvailableSKUsForEditor(ILabelType type, IGenericPrinter<IConsumable> printer, bool useCurrentStrategy);

        ObservableCollection<IConsumable> GetAvailableSKUsForEditor(ILabelType type, ELabelLayoutType layoutType, IGenericPrinter<IConsumable> printer);

        void SetCurrentStrategy(EConsumableStrategyType strategyType);

        /// <summary>
        /// Makes the service ready for the label types: the standard strategy, and the saved
        /// cassette, else the first available one, as the current cassette.
        /// </summary>
        void Ininitialize();

        List<T> GetLinkedComsumableListWithCurrentCassette<T>() where T : IConsumable;

        IConsumableList<T> GetComsumableListbyDriverName<T>(string drivername) where T : IConsumable;

        #endregion Methods
    }
}
