using DYMO.CrossPlatform.Common.Interfaces;
using System;

namespace DYMO.Prism.Common.Interfaces
{
    /// <summary>
    /// Logging service. Messages are written to the file named by LogFileName while the logs are
    /// open.
    /// </summary>
    public interface IDYMOLogging : IDYMOService
    {
        /// <summary>
        /// Info message
        /// </summary>
        void Info(string message);

        /// <summary>
        /// Warning message
        /// </summary>
        void Warning(string message);

        /// <summary>
        /// Exception message
        /// </summary>
        void Exception(Exception ex);

        /// <summary>
        /// Debug message
        /// </summary>
        void Debug(string message);

        /// <summary>
        /// Returns the current log filename
        /// </summary>
        string LogFileName { get; }

        /// <summary>
        /// Closes the logs completely
        /// </summary>
        void CloseLogs();

         /// <summary>
         /// Open the logs
         /// </summary>
        void OpenLogs();
     }
}
