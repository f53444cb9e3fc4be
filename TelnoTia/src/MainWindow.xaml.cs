/*
 * Builds a support zip on the desktop and shows progress messages in a text box. The button calls
 * GatherLogs, which disables it and starts a BackgroundWorker. bw_DoWork sets the DYMO ID app data
 * folder and the zip path, deletes any earlier zip, then adds the install log, application log,
 * Windows event logs, printer logs and user.config files in that order. bw_RunWorkerCompleted runs
 * on the UI thread and shows either the error or the saved location. Console output goes through
 * OutputWriter, so the worker thread can report progress without touching the TextBox directly.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Diagnostics.Eventing.Reader;
using System.Windows;
using System.ComponentModel;
using System.Text;
using DYMO.Printer.Communication.Base.Interfaces;
using System.Windows.Controls;
using System.Globalization;
using System.Windows.Threading;
using System.Net.NetworkInformation;
using System.Diagnostics;

namespace TelnoTia
{
    /// <summary>
    /// TextWriter that sends console text into a TextBox from any thread; it overrides only
    /// Write(char), which the base class also uses for strings and lines.
    /// </summary>
    public class OutputWriter : TextWriter
    {
        private readonly TextBox _output;

        public OutputWriter(TextBox output)
        {
            _output = output;
        }

        public override void Write(char value)
        {
            base.Write(value);
            // BeginInvoke queues each character for the UI thread and returns at once, so the
            // worker is not blocked and the TextBox is only changed by its owning thread.
            App.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                _output.AppendText(value.ToString());
                _output.ScrollToEnd();
            }));
        }

        /// <summary>
        /// Required by TextWriter; it only reports an encoding, since characters go into the
        /// TextBox without being encoded to bytes.
        /// </summary>
        public override Encoding Encoding { get { return Encoding.UTF8; } }
    }

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        const string InstallLogName = "DYMOIDInstall.log";
        const string ApplicationLogName = "DYMO ID.Log.xml";
        string _appData;
        string _zipLocation;

        public MainWindow()
        {
            InitializeComponent();
            // From here on, every Console.WriteLine in this window, including the ones on the
            // worker thread, ends up in txtOutput.
            Console.SetOut(new OutputWriter(txtOutput));
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            GatherLogs();           
        }

        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // These fields are set on the worker before any Add method runs; the Add methods and
            // the completion handler rely on them.
            _appData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            _appData = Path.Combine(_appData,@"DYMO\DYMO ID");

            _zipLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "TelnoTia.zip");

            // ZipArchiveMode.Create opens the file with CreateNew, so an existing TelnoTia.zip
            // must be removed first or ZipFile.Open would throw.
            if (File.Exists(_zipLocation))
            {
                File.Delete(_zipLocation);
            }

            Console.WriteLine("Creating zip file");
            // The archive is written out when it is disposed at the end of this block, which is
            // why "Saving" is printed inside it and "saved" after it.
            using (ZipArchive zip = ZipFile.Open(_zipLocation, ZipArchiveMode.Create))
            {
                Console.WriteLine("Zip file ready");               
                AddInstallLog(zip);
                AddApplicationLog(zip);
                AddEventLogs(zip);
                AddPrinterLogs(zip);
                AddConfigFiles(zip);                
                Console.WriteLine("Saving zip file");
            }
            Console.WriteLine("Zip file saved");
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressBar.IsIndeterminate = false;
            // e.Error holds any exception that escaped bw_DoWork. The event and printer steps
            // catch their own errors, but the install log, application log and config steps do
            // not, so a failure there ends the whole run.
            if (e.Error != null)
            {
                Console.WriteLine("Log gathering failed: " + e.Error.Message);
                return;
            }
            txtComplete.Visibility = Visibility.Visible;
            txtSaveLoc.Visibility = Visibility.Visible;
            tBoxSaveLoc.Visibility = Visibility.Visible;
            tBoxSaveLoc.Text = _zipLocation;
            Console.WriteLine("Log gathering complete");
        }

        private void GatherLogs()
        {
            Console.WriteLine("Starting log gathering...");
            progressBar.IsIndeterminate = true;
            btnGo.IsEnabled = false;

            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Looks in the app data folder first and falls back to the temp folder; if neither has the
        /// file, nothing is added and no message says so.
        /// </summary>
        private void AddInstallLog(ZipArchive zipFile)
        {            
            Console.WriteLine("Adding install log to zip file");
            string installLog = Path.Combine(_appData, InstallLogName);
            if (File.Exists(installLog))
            {
                Console.WriteLine("Install log found in app data:");
                Console.WriteLine(installLog);
                zipFile.CreateEntryFromFile(installLog, Path.GetFileName(installLog));
                Console.WriteLine("Install log added to zip file");
            }
            else
            {
                string temp = Path.GetTempPath();
                installLog = Path.Combine(temp, InstallLogName);
                if (File.Exists(installLog))
                {
                    Console.WriteLine("Install log found in temp folder:");
                    Console.WriteLine(installLog);
                    zipFile.CreateEntryFromFile(installLog, Path.GetFileName(installLog));
                    Console.WriteLine("Install log added to zip file");
                }
            }
        }

        private void AddApplicationLog(ZipArchive zipFile)
        {            
            Console.WriteLine("Adding application log to zip file");
            string logFile = Path.Combine(_appData, ApplicationLogName);
            if (File.Exists(logFile))
            {
                Console.WriteLine("Application log found:");
                Console.WriteLine(logFile);
                zipFile.CreateEntryFromFile(logFile, Path.GetFileName(logFile));
                Console.WriteLine("Application log added");
            }
        }

        /// <summary>
        /// Exports the Application and System logs as .evtx files with relative names, so they land
        /// in the current working directory. Any failure is caught here, so the zip may hold
        /// neither log, or only the Application log.
        /// </summary>
        private void AddEventLogs(ZipArchive zipFile)
        {
            
            Console.WriteLine("Adding event logs to zip file");
            try
            {
                EventLog eventLog = new EventLog("Application", System.Environment.MachineName);
                EventLogSession session = new EventLogSession();
                // Removes exports left by an earlier run; File.Delete does not throw when the file
                // is missing.
                File.Delete("Application.evtx");
                File.Delete("System.evtx");
                // The "*" query selects every event, and false means query errors are not
                // tolerated.
                session.ExportLogAndMessages("Application", PathType.LogName, "*", "Application.evtx", false, CultureInfo.CurrentCulture);
                session.ExportLogAndMessages("System", PathType.LogName, "*", "System.evtx", false, CultureInfo.CurrentCulture);

                zipFile.CreateEntryFromFile("Application.evtx", Path.GetFileName( "Application.evtx"));
                zipFile.CreateEntryFromFile("System.evtx", Path.GetFileName("System.evtx"));

            }
            catch
            {
                Console.WriteLine("Exception getting event logs");
            }
            Console.WriteLine("Event logs complete");
        }

        /// <summary>
        /// For each installed printer, opens the XTL communication library on it, writes its
        /// versions and fetches its log files into a temporary folder, and adds those files to the
        /// zip, named after the printer. A printer the library can't open is skipped.
        /// </summary>
        private void AddPrinterLogs(ZipArchive zipFile)
        {
            Console.WriteLine("Adding printer logs to zip file");
            // Every installed printer is tried, not just DYMO ones. A printer the library cannot
            // open throws and is reported by the outer catch.
            foreach (string printerName in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                try
                {
                    IRhinoCommunication gateway = PrinterCommunicationLoader.LoadLibrary<IRhinoCommunication>("XTLCommunicationLibrary");
                    gateway.Open(printerName, false);
                    // The inner finally closes the gateway only after Open has succeeded, even
                    // when fetching files fails.
                    try
                    {
                        Console.WriteLine("Printer found:");
                        Console.WriteLine(printerName);
                        // Each printer gets its own fresh random folder, so files from different
                        // printers never mix before they are zipped.
                        string tempDir = GetTemporaryDirectory();
                        GetPrinterVersions(gateway, tempDir, printerName);
                        foreach (string logFile in gateway.GetLogFiles())
                        {
                            gateway.GetFile(logFile, Path.Combine(tempDir, Path.GetFileName(logFile)));
                        }
                        foreach (string file in Directory.GetFiles(tempDir))
                        {
                            string entryName = Path.GetFileName(file);
                            // Entry names are prefixed with the printer name unless they already
                            // start with it. For printer "P1", "events.log" becomes
                            // "P1-events.log", while "P1-versions.txt" is kept as it is.
                            zipFile.CreateEntryFromFile(file, entryName.StartsWith(printerName) ? entryName : printerName + "-" + entryName);
                        }
                        Console.WriteLine("Printer logs added");
                    }
                    finally
                    {
                        gateway.Close();
                    }
                }
                catch
                {
                    Console.WriteLine("Exception getting printer logs for " + printerName);
                }
            }
            Console.WriteLine("Printer logs complete");
        }

        private string GetTemporaryDirectory()
        {
            // GetRandomFileName only produces a name; the folder is created on the next line.
            string tempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(tempDirectory);
            return tempDirectory;
        }


        private void GetPrinterVersions(IRhinoCommunication gateway, string tempDir, string printerName)
        {
            // Writes the five version strings to "<printer>-versions.txt" in the temp folder, so
            // the file is zipped with the printer's logs.
            gateway.GetVersions(out string os, out string fw, out string app, out string mw, out string overall);
            using (StreamWriter writer = new StreamWriter(Path.Combine(tempDir,printerName+"-versions.txt")))
            {
                writer.WriteLine("Versions for " + printerName);
                writer.WriteLine("Overall: " + overall);
                writer.WriteLine("OS     : " + os);
                writer.WriteLine("FW     : " + fw);
                writer.WriteLine("APPS   : " + app);
                writer.WriteLine("MW     : " + mw);
            }
        }

        private void AddConfigFiles(ZipArchive zipFile)
        {
            Console.WriteLine("Adding config files to zip file");
            // This resolves to LocalApplicationData\DYMO, the parent of _appData, and every
            // subfolder is searched. A missing folder makes GetFiles throw, and that error ends
            // the run. Entries use only "user.config", so several matches give entries with the
            // same name.
            var directory = Path.Combine(_appData, @"..\");
            var dirInfo = new DirectoryInfo(directory);
            var configFiles = dirInfo.GetFiles("user.config", SearchOption.AllDirectories);
            foreach (var configFile in configFiles)
            {
                zipFile.CreateEntryFromFile(configFile.FullName, configFile.Name);
            }
            Console.WriteLine("Config files added");
        }
    }
}
