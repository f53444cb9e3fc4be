/*
 * Defines what every consumable strategy must do: report its strategy type, react before and after
 * a cassette change, and filter a printer's compatible consumables into a list for an editor.
 */
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Interfaces;
using System.Collections.ObjectModel;

namespace DYMO.Rhino.Services.ConsumableServiceStrategies
{
    public interface IConsumableServiceStrategy
    {
        EConsumableStrategyType StrategyType { get; }

        void PreCassetteChanged(IConsumable value);

        void PostCassetteChanged(IConsumable value, System.Action marginCallback);

        ObservableCollection<IConsumable> GetAvailableSKUsForEditor(ILabelType type, IGenericPrinter<IConsumable> printer);
    }
}
