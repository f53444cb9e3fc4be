/*
 * Lets a printing strategy expose its queue of cached print jobs and report whether those jobs are
 * compatible with the cassette.
 */
using DYMO.Rhino.Common.Printing;
using System.Collections.Generic;

namespace DYMO.Rhino.Services.PrinterServiceStrategies
{
    public interface ISupportsPrintJobCache
    {
        bool CheckPrintJobCassetteCompatibility();
        Queue<PrintJobCache> PrintJobCacheQueue { get; }
    }
}
