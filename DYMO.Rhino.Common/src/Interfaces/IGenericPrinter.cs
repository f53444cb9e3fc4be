/*
 * Describes a printer as the rest of the code sees it: display and model names, the printer and
 * driver names, its Id, connection state, IsDummy, and the consumables it takes. Since T is
 * covariant, a printer of a narrower consumable type fits IGenericPrinter<IConsumable>, as in
 * IPrinterService.
 */
using DYMO.Common;
using DYMO.DLS.Runtime;

namespace DYMO.Rhino.Common.Interfaces
{
    public interface IGenericPrinter<out T>  where T : IConsumable
    {
        #region Abstract Properties

        string DisplayName { get; set; }

        string PrinterModel { get; set; }

        string PrinterName { get; }

        string DriverName { get; }

        string Id { get; }

        bool IsConnected { get; }

        bool IsDummy { get;  }

        IConsumableList<T> CompatibleConsumables { get; }

        T DefaultConsumable { get; }

        #endregion Abstract Properties
    }
}
