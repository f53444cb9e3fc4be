/*
 * Carries the reason for a print interrupt and the page at which printing can resume;
 * PrintInterruptHandler delivers it.
 */
namespace DYMO.Printer.Communication.Base
{
    using System;

    using DYMO.Common;

    /// <summary>
    /// Event for getting print interrupt messages when the application is printing.
    /// </summary>
    public class PrintInterruptEventArgs : EventArgs
    {
        EPrintInterruptIssue _printIssue;
        /// <summary>
        /// Starts at 0, but the constructor always overwrites it.
        /// </summary>
        int _pageNumberToResume = 0;

        public PrintInterruptEventArgs(EPrintInterruptIssue printIssue, int pageNumberToResume)
        {
            this.PrintIssue = printIssue;
            this.PageNumberToResume = pageNumberToResume;
        }

        public EPrintInterruptIssue PrintIssue
        {
            get { return _printIssue; }
            set { _printIssue = value; }
        }

        public int PageNumberToResume
        {
            get { return _pageNumberToResume; }
            set { _pageNumberToResume = value; }
        }
    }
}
