/*
 * Contract for a printing method: each strategy reports which EPrintingStrategyMethod it
 * implements and prints from the given options.
 */
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Interfaces;

namespace DYMO.Rhino.Services.PrinterServiceStrategies
{
    public interface IPrintingStrategy
    {
        void Print(IPrintingOptions printOptions);
        EPrintingStrategyMethod StrategyType { get; }
    }
}
