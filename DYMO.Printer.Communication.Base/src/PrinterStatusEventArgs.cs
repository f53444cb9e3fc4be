/*
 * Carries the status list handed to PrinterStatusChangedHandler subscribers; it keeps a reference
 * to the caller's list and does not copy it.
 */
namespace DYMO.Printer.Communication.Base
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Event for getting printer error status
    /// </summary>
    public class PrinterStatusEventArgs : EventArgs
    {
        List<PrinterStatusItem> _statusList;

        public PrinterStatusEventArgs(List<PrinterStatusItem> statuses)
        {
            this.StatusList = statuses;
        }

        public List<PrinterStatusItem> StatusList
        {
            get { return _statusList; }
            set { _statusList = value; }
        }

    }
}
