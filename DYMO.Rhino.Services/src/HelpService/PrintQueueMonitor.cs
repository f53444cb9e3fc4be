using System;
using System.Threading;
using System.Threading.Tasks;
using System.Management;

namespace DYMO.Rhino.Services.HelpService
{
    /// <summary>
    /// Polls Windows print jobs through WMI to find out when a printer's queue has drained.
    /// </summary>
    internal static class PrintQueueMonitor
    {
        /// <summary>
        /// Returns true if the given printer has at least one queued job.
        /// </summary>
        private static bool HasActiveJobs(string printerName)
        {
            // WQL string literals use backslash as the escape character, so backslashes and quotes must be escaped
            string escapedPrinterName = (printerName ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
            // Win32_PrintJob names take the form "printer, job id", so matching on the printer
            // name followed by a comma selects only this printer's jobs.
            using (var searcher = new ManagementObjectSearcher(
                $@"SELECT * FROM Win32_PrintJob WHERE Name LIKE '{escapedPrinterName},%'"))
            using (var results = searcher.Get())
            {
                return results.Count > 0;
            }
        }

        /// <summary>
        /// Polls the print queue until the printer is idle or the token is cancelled.
        /// </summary>
        internal static async Task WaitTillPreviousJobsFinished(
            string printerName, 
            CancellationToken cancellationToken)
        {
            while (HasActiveJobs(printerName))
            {
                // Cancellation is checked both here and inside the delay, so a cancelled token
                // ends the wait with an exception rather than a normal return.
                cancellationToken.ThrowIfCancellationRequested();
                await Task.Delay(TimeSpan.FromSeconds(1), cancellationToken);
            }
        }
    }
}
