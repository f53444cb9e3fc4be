/*
 * Base for roll label printers, following the tape printer base but with no communication adapter.
 * Settings and logging come from the service locator at construction, and Initialize simply
 * assigns the runtime printer. Compatible consumables come from the lazily resolved SKU service,
 * keyed by DisplayName rather than DriverName.
 */
using DYMO.Common;
using DYMO.DLS.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Cassettes;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Settings;
using Microsoft.Practices.ServiceLocation;

namespace DYMO.Rhino.Common.Printers.SupportedPrinters
{
    public abstract class BaseRollPrinter : BaseDYMOPrinter<IDZConsumable, IDYMOLabelWriterPrinter>, 
        IRollPrinter
    {
        #region Constructor/DeConstructor


        public BaseRollPrinter()
        {
            ApplicationSettings = ServiceLocator.Current.GetInstance<Prism.Common.Interfaces.IApplicationSettings>();
            Logging = ServiceLocator.Current.GetInstance<Prism.Common.Interfaces.IDYMOLogging>();
        }

          #endregion
        protected virtual void Initialize(IDYMOLabelWriterPrinter printer)
        {
            Printer = printer;
        }
        
        protected Prism.Common.Interfaces.IApplicationSettings ApplicationSettings { get; set; }

        protected Prism.Common.Interfaces.IDYMOLogging Logging { get; set; }

        protected Rhino.Common.Interfaces.Services.ISKUService ConsumableService { set; get; }

        # region Properties


        public override IConsumableList<IDZConsumable> CompatibleConsumables
        {
            get
            {
                if (ConsumableService == null)
                {
                    // Resolved once and cached for later reads.
                    ConsumableService = ServiceLocator.Current.GetInstance<Rhino.Common.Interfaces.Services.ISKUService>();
                }

                // Keyed by DisplayName, so a subclass must set DisplayName before consumables are
                // looked up; LW4XLPrinter does this in Initialize.
                return ConsumableService.GetComsumableListbyDriverName<IDZConsumable>(DisplayName);
            }
        }

        # endregion


        public override bool IsPrinterTypeOf(IDYMOLabelWriterPrinter printer)
        {
              return false;
        }
    }
}
