/*
 * Sends application log messages to the .NET Trace system, where an XML trace listener writes them
 * to a per-user file. Construction sets the names and then opens the log at once, so the listener
 * is registered before any message is logged. Info, Warning, Debug and Exception all funnel into
 * Log, and Prism's logger interface casts its arguments and forwards there too. The listener joins
 * the process-wide Trace.Listeners collection, so CloseLogs closes every listener in it, not only
 * this one.
 */
using System;
using System.Diagnostics;
using System.IO;
using DYMO.Prism.Common.Properties;
using DYMO.Prism.Common.Interfaces;
using DYMO.CrossPlatform.Common.ServiceLocator;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Logging;

namespace DYMO.Prism.Common.Services{
[DYMOServiceExport(typeof(IDYMOLogging))]
[Export(typeof(ILoggerFacade))]
    public class LoggingService : IDYMOLogging, ILoggerFacade
    {
        /// <summary>
        /// Chains to the two-argument constructor with fixed company and product names, which then
        /// decide the log folder and file name.
        /// </summary>
        public LoggingService()
            : this("DYMO", "DYMO ID")
        {
        }

        public LoggingService(string companyName, string productName)
        {
            // The names must be set before Initialize, because opening the log reads them through
            // LogFileName.
            ProductName = productName;
            CompanyName = companyName;
            
            Initialize();
        }
        

        private string ProductName { get; set; }
        private string CompanyName { get; set; }
        private Guid ActivityId { get; set; }

        private void Initialize()
        {
            OpenLogs();
        }

        public void Log(string message, Category category, Priority priority)
        {
            // Any failure while tracing is swallowed, so a broken listener never reaches the
            // caller. Priority plays no part in choosing the output.
            try
            {
                switch (category)
                {
                    case Category.Exception:
                        Trace.TraceError(message);
                        break;
                    case Category.Warn:
                        Trace.TraceWarning(message);
                        break;
                    // Debug and Info both become information entries; any other category falls to
                    // the default branch and is dropped.
                    case Category.Debug:
                    case Category.Info:
                        Trace.TraceInformation(message);
                        break;
                    default:
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Prism's logging reaches the same log; its categories and priorities match these.
        /// </summary>
        void ILoggerFacade.Log(string message, Microsoft.Practices.Prism.Logging.Category category, Microsoft.Practices.Prism.Logging.Priority priority)
        {
            Log(message, (Category)category, (Priority)priority);
        }

        public void Info(string message)
        {
            Log(message, Category.Info, Priority.None);
        }

        public void Warning(string message)
        {
            Log(message, Category.Warn, Priority.None);
        }

        public void Exception(Exception ex)
        {
            // ex.ToString() runs before Log's try block, so a null exception throws
            // NullReferenceException here. The text includes type, message and stack trace.
            Log(ex.ToString(), Category.Exception, Priority.None);
        }

        public void Debug(string message)
        {
            Log(message, Category.Debug, Priority.None);
        }
        
        /// <summary>
        /// The getter has a side effect: it creates the folder if missing, so the listener can open
        /// the file. For company A and product B it returns
        /// &lt;LocalApplicationData&gt;\A\B\B.Log.xml.
        /// </summary>
        public string LogFileName
        {
            get
            {
                var commApp =
                    Environment.GetFolderPath(Environment.SpecialFolder
                                                         .LocalApplicationData);
                var s = $"{CompanyName}\\{ProductName}\\";
                var file = $"{ProductName}.Log.xml";
                var dir = Path.Combine(commApp, s);
                Directory.CreateDirectory(dir);
                return Path.Combine(dir, file);
            }
        }

        public void CloseLogs()
        {
            Trace.Close();
        }

        public void OpenLogs()
        {
            ActivityId = new Guid();
            { // Configure listener
                // AutoFlush makes each entry reach the file as soon as it is traced, rather than
                // waiting for a flush or Close.
                Trace.AutoFlush = true;
                // The output options add date-time, process ID and thread ID to each entry.
                XmlWriterTraceListener tw = new XmlWriterTraceListener(LogFileName)
                {
                Name = $"{ProductName}.log",
                TraceOutputOptions = TraceOptions.DateTime | TraceOptions.ProcessId | TraceOptions.ThreadId
                };
                // Each call adds a new listener to the global collection, and every entry is
                // written to all registered listeners.
                Trace.Listeners.Add(tw);
                Trace.CorrelationManager.ActivityId = ActivityId;
                // This entry is logged after the listener is added, so it is the first one written
                // to the file.
                Log("Log Module initialized", Category.Info, Priority.None);

            }
        }
    }
}
