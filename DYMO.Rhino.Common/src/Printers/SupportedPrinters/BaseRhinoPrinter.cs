/*
 * Base for tape printers. At construction it takes application settings and logging from the
 * service locator, and it builds a communication adapter whenever a different tape printer is
 * assigned. Subclass constructors call Initialize, which goes through the Printer setter, so the
 * adapter is named after the assigned printer's Name. Compatible consumables come lazily from the
 * SKU service, keyed by driver name, and IsRequiredToLock is fixed to true.
 */
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Cassettes;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Printers.PrinterCommunication;
using Microsoft.Practices.ServiceLocation;

namespace DYMO.Rhino.Common.Printers.SupportedPrinters
{
    public abstract class BaseRhinoPrinter : BaseDYMOPrinter<IDZConsumable, IDYMOTapePrinter>, 
        IRhinoPrinter
    {
        #region Constructor/DeConstructor


        protected BaseRhinoPrinter()
        {
            ApplicationSettings = ServiceLocator.Current.GetInstance<Prism.Common.Interfaces.IApplicationSettings>();
            Logging = ServiceLocator.Current.GetInstance<Prism.Common.Interfaces.IDYMOLogging>();
        }

          #endregion
        protected virtual void Initialize(IDYMOTapePrinter printer)
        {
            // Assigns through the overridden Printer setter, which also creates
            // CommunicationLibrary.
            Printer = printer;
        }
        
        protected Prism.Common.Interfaces.IApplicationSettings ApplicationSettings { get; set; }

        protected Prism.Common.Interfaces.IDYMOLogging Logging { get; set; }

        protected Rhino.Common.Interfaces.Services.ISKUService ConsumableService { set; get; }

        # region Properties

        public override IDYMOTapePrinter Printer
        {
            get { return base.Printer; }
            set
            {
                // Assigning the same printer again returns early, so the existing communication
                // adapter is kept rather than rebuilt.
                if (value == base.Printer)
                {
                    return;;
                }

                base.Printer = value;
                CommunicationLibrary = new PrinterCommunicationAdapter("RhinoComLibrary", value.Name);
            }
        }



        public override IConsumableList<IDZConsumable> CompatibleConsumables
        {
            get
            {
                // The service is resolved on first use and cached in ConsumableService for later
                // reads.
                if (ConsumableService == null)
                {
                    ConsumableService = ServiceLocator.Current.GetInstance<Rhino.Common.Interfaces.Services.ISKUService>();
                }

                // Each read queries the service again. The key is DriverName, which subclasses may
                // override; Rhino6000Printer, for example, falls back to a fixed name.
                return ConsumableService.GetComsumableListbyDriverName<IDZConsumable>(DriverName);
            }
        }

        public IPrinterCommunicationAdapter CommunicationLibrary { get; private set; }

        public bool IsRequiredToLock { get { return true; } }

        #region Printer Functions
         

        #endregion


        /// <summary>
        /// The base answer is false. Concrete tape printers override this to match by driver name.
        /// </summary>
        public override bool IsPrinterTypeOf(IDYMOTapePrinter printer)
        {
              return false;
        }

        # endregion
 
    }
}
