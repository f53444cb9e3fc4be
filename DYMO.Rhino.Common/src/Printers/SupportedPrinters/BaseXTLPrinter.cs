/*
 * Shared base for XTL printers: the constructor pulls settings and logging from the global service
 * locator, and Initialize stores the wrapped DZ printer that later members read. Compatible
 * supplies come from a lazily resolved SKU service keyed by DisplayName. MaxTapeWidth scans the
 * wrapped printer's papers once and caches the widest width.
 */
using System.Linq;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Printer.Communication.Base;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Printers.PrinterCommunication;
using DYMO.Rhino.Common.Settings;
using Microsoft.Practices.ServiceLocation;

namespace DYMO.Rhino.Common.Printers.SupportedPrinters
{
    /// <summary>
    /// Base for XTL printers; compatible supplies are looked up by DisplayName, as in the roll
    /// base.
    /// </summary>
    public abstract class BaseXTLPrinter : BaseDYMOPrinter<IDZConsumable, IDYMODZPrinter>, IXTLPrinter
    {
        #region Constructor/DeConstructor


        /// <summary>
        /// Both services are resolved here, so the service locator must be configured before any
        /// XTL printer is constructed.
        /// </summary>
        public BaseXTLPrinter()
        {
            ApplicationSettings = ServiceLocator.Current.GetInstance<Prism.Common.Interfaces.IApplicationSettings>();
            Logging = ServiceLocator.Current.GetInstance<Prism.Common.Interfaces.IDYMOLogging>();
        }

        #endregion

        /// <summary>
        /// XTL300Printer's override calls this first and only then sets DisplayName, so DisplayName
        /// is still null while this runs.
        /// </summary>
        protected virtual void Initialize(IDYMODZPrinter printer)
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
                // The SKU service is resolved on the first read and reused after that.
                if (ConsumableService == null)
                {
                    ConsumableService = ServiceLocator.Current.GetInstance<Rhino.Common.Interfaces.Services.ISKUService>();
                }

                return ConsumableService.GetComsumableListbyDriverName<IDZConsumable>(DisplayName);
            }
        }


        # region Printer Functions

        /// <summary>
        /// The base never matches; concrete printers override this with their own driver-name test.
        /// </summary>
        public override bool IsPrinterTypeOf(IDYMODZPrinter printer)
        {
            return false;
        }

        #endregion

        protected string PrinterLogName
        {

            get
            {
                // For example, printer "USB001" with display name "X" gives "USB001 :X".
                return string.Format("{0} :{1}", PrinterName, DisplayName);
            }
        }

        //Returns the maximum tape width of the printer's compatible papers
        private double _maxTapeWidth = -1;
        public double MaxTapeWidth
        {
            get
            {
                // The value -1 means not yet computed. For example, paper widths 6, 12 and 24
                // cache 24, and later reads skip the scan even if Printer changes. Enumerable.Max
                // throws on an empty paper list.
                if (_maxTapeWidth < 0)
                {
                    _maxTapeWidth = Printer.CompatiblePapers.Max(c => c.TapeWidth);
                }
                return _maxTapeWidth;
            }
        }
        #endregion

    }
}
