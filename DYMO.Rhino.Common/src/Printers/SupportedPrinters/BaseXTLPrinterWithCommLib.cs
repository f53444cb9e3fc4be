using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Printer.Communication.Base;
using DYMO.Rhino.Common.Cassettes;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Printers.PrinterCommunication;
using DYMO.Rhino.Common.Settings;
using Microsoft.Practices.ServiceLocation;


namespace DYMO.Rhino.Common.Printers.SupportedPrinters
{
    /// <summary>
    /// Gives XTL printers a communication adapter chosen when the runtime printer is assigned. A
    /// real printer gets an adapter built with its compatible papers. That adapter loads the
    /// assembly named in settings when the fake-printer setting is on, and the XTL library
    /// otherwise. A dummy printer gets a default adapter. CommunicationLibrary exposes the same
    /// object only when it is a PrinterCommunicationAdapter, and null otherwise.
    /// </summary>
    public abstract class BaseXTLPrinterWithCommLib : BaseXTLPrinter, IXTLPrinterWithCommLib
    {
        # region Properties

        public IPrinterCommunicationAdapter CommunicationLibrary { 
            get
            {
                // Returns null before any printer has been assigned, because
                // LegacyCommunicationLibrary starts unset.
                if (LegacyCommunicationLibrary != null && LegacyCommunicationLibrary is PrinterCommunicationAdapter)
                {
                    return LegacyCommunicationLibrary as PrinterCommunicationAdapter;
                }

                return null;
            }
        }

        public ILegacyPrinterComAdapter LegacyCommunicationLibrary { get;  private set; }

        public bool IsRequiredToLock { get { return false; } }

        #region Inherited Printer Fields
        public override IDYMODZPrinter Printer
        {
            get { return base.Printer; }
            set
            {
                base.Printer = value;

                // Reads Printer after the base assignment, so the new printer's dummy flag decides
                // which adapter is built.
                if (Printer.IsDummy == false)
                {

                    // for self testing - use Fake printer.
                    if (ApplicationSettings.GetBoolValue(SettingsKeys.USE_FAKE_PRINTER))
                    {
                        LegacyCommunicationLibrary = new PrinterCommunicationAdapter(ApplicationSettings.GetStringValue(SettingsKeys.PRINTER_COMMUNICATION_ASSEMBLY), Printer.CompatiblePapers);
                    }
                    else
                    {

                        LegacyCommunicationLibrary = new PrinterCommunicationAdapter("XTLCommunicationLibrary", Printer.CompatiblePapers);
                    }

                   // Seeds the new adapter with the current connection state, which is read from
                   // the wrapped printer.
                   CommunicationLibrary.IsPrinterConnected = IsConnected;
                }
                else
                {
                    LegacyCommunicationLibrary = new PrinterCommunicationAdapter();
                }
                
             }
        }

        # endregion

        # endregion

    }
}
