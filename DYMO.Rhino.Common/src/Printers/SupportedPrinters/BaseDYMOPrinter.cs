/*
 * Adapts a runtime DYMO printer of type U to the generic printer base, reading name, driver name,
 * connection state and dummy flag from the wrapped Printer. When Printer is null, each getter
 * falls back: empty strings for the names, false for connection, and the base dummy flag (true in
 * BasePrinter) for IsDummy. Subclasses must implement IsPrinterTypeOf to decide whether a runtime
 * printer belongs to them.
 */
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Interfaces;

namespace DYMO.Rhino.Common.Printers.SupportedPrinters
{
    public abstract class BaseDYMOPrinter<T,U> : BasePrinter<T>, IRuntimePrinter<T,U>
        where T : IConsumable
        where U : IDYMOPrinter
    {

        /// <summary>
        /// Matches a runtime printer to this printer type. The concrete printers do this by testing
        /// its DriverName.
        /// </summary>
        public abstract bool IsPrinterTypeOf(U printer);

        #region Properties

        public virtual U Printer { get; set;  }

        public override string PrinterName
        {
            get
            {
                var printerName = "";  
                
                if (Printer != null)
                {
                    printerName = Printer.Name;
                }

                return printerName;
            }
        }

        public override string DriverName
        {
            get
            {
                var driverName = "";
                
                if (Printer != null)
                {
                    driverName = Printer.DriverName;   
                }

                return driverName;

            }
        }

        public override bool IsConnected
        {
            get
            {
                var connected = false;
                
                if (Printer != null)
                {
                    connected = Printer.IsConnected;    
                }
                
                return connected;
            }
        }

        public override bool IsDummy
        {
            get
            {
                // Starts from the base value, so a printer with no Printer assigned still reports
                // itself as a dummy.
                var dummy = base.IsDummy;
                
                if (Printer != null)
                {
                    dummy = Printer.IsDummy;
                }
                
                return dummy;
            }
        }
        #endregion

    }
}
