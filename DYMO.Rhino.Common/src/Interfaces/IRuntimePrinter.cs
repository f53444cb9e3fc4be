/*
 * Ties a generic printer to a runtime DLS printer object of type U and tests whether a given
 * runtime printer is of this printer's kind.
 */
using DYMO.Rhino.Common.EditorBaseClasses;


using DYMO.DLS.Runtime;

namespace DYMO.Rhino.Common.Interfaces
{
    public interface IRuntimePrinter<out T, U> : IGenericPrinter<T>
        where T : IConsumable
        where U : IDYMOPrinter
    {
        #region Abstract Properties

        U Printer { get; set; }

        #endregion Abstract Properties

        #region Abstract Methods

        bool IsPrinterTypeOf(U printer);

        #endregion Abstract Methods
    }
}
