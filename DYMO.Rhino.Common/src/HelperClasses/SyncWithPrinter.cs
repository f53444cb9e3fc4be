/*
 * Mirrors a printer's template and image folders into a per-device folder under the local
 * application data directory. SycToPrinter runs on the caller's thread. It refuses to start while
 * a run is active, may open the printer connection, reads the device ID, library paths and
 * top-level file lists into fields, and prepares local Templates and Images folders. It then
 * starts a BackgroundWorker, which holds a named mutex while it deletes local files no longer on
 * the printer and downloads missing ones, then publishes MutexReleasedEvent. The worker reads the
 * fields SycToPrinter wrote, so they must be set before RunWorkerAsync.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using DYMO.Common;
using DYMO.Printer.Communication.Base;
using DYMO.Printer.Communication.Base.Interfaces;
using DYMO.Printer.Communication.Base.FileSystem;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Exception = System.Exception;

namespace DYMO.Rhino.Common.HelperClasses
{
    /// <summary>
    /// To Sync local templates and images with Printer.
    /// </summary>
    public class SyncWithPrinter
    {
        #region Instance Variables

        /// <summary>
        /// Used as the per-device folder name, after line breaks are removed from the value the
        /// printer reports.
        /// </summary>
        private string deviceID = string.Empty;
        private List<FileType> TemplateFiles;
        private List<FileType> ImageFiles;
        /// <summary>
        /// Only printer template files whose FileExtension exactly matches one of these,
        /// case-sensitively, are downloaded. Images are not filtered.
        /// </summary>
        private string[] extArray = { ".PPTemplate", ".ATTemplate", ".MMTemplate", ".RTKTemplate", ".AFTemplate" };
        private string templatePath = string.Empty;
        private string imagePath = string.Empty;
        private string TempPath = string.Empty;
        private string imgTempPath = string.Empty;
        /// <summary>
        /// Full local paths captured at the start of each background run, before stale files are
        /// deleted.
        /// </summary>
        private string[] SyncedTemplateList;
        private string[] SyncedImageList;
        string printernameworkingon = string.Empty;
        /// <summary>
        /// True from just before RunWorkerAsync until RunWorkerCompleted. Together with IsBusy, it
        /// stops a second run from starting.
        /// </summary>
        bool syncStarted;

        private IRhinoCommunication _commLibrary;

        /// <summary>
        /// The library is loaded on first access, and that one instance serves every later call,
        /// including Close.
        /// </summary>
        private IRhinoCommunication commLibrary
        {
            get
            {
                if (_commLibrary == null)
                {
                    _commLibrary = PrinterCommunicationLoader.LoadLibrary<IRhinoCommunication>("XTLCommunicationLibrary");
                }
                return _commLibrary;
            }
        }

        BackgroundWorker bgWorker;
        IDYMOLogging _logger;
        protected IDYMOLogging Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = ServiceLocator.Current.GetInstance<IDYMOLogging>();
                }
                return _logger;
            }
        }

        private IEventAggregator _aggregator;
        private IEventAggregator EventAggregator
        {
            get
            {
                if (_aggregator == null)
                {
                    _aggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
                }
                return _aggregator;
            }
        }

        #endregion
        #region Properties

        /// <summary>
        /// Mutex Released Event
        /// </summary>
        private MutexReleasedEvent MutexReleasedEvent { get; set; }

        /// <summary>
        /// To Sync Templates and Images from Printer.
        /// </summary>
        public void SycToPrinter(string printerName, bool IsRobotoMain = false)
        {
            // Return immediately, if sync is already in progress
            if (syncStarted) return;
            // return if Sync progress in other thread
            if (bgWorker != null && bgWorker.IsBusy) return;

            // Set only for the main caller when a process whose name contains DYMOIDLauncher
            // exists and the first such process is responding.
            bool bIDDetectorRunning = false;
            //Check whether IDDeectorRunning
            if (IsRobotoMain)
            {
                Process[] processes = Process.GetProcesses();
                if (processes.Where(p => p.ProcessName.Contains("DYMOIDLauncher")).Count() > 0)
                {
                    if (processes.Where(p => p.ProcessName.Contains("DYMOIDLauncher")).FirstOrDefault().Responding == true)
                    {
                        bIDDetectorRunning = true;
                    }
                }
            }

            bool bError = false;
            // Open is attempted only for the main caller, and only when the printer differs from
            // the last one opened. The name is stored after Open succeeds, so a failed Open is
            // tried again on the next call.
            if (printernameworkingon != printerName && IsRobotoMain)
            {
                try
                {
                    commLibrary.Open(printerName, true);
                    printernameworkingon = printerName;
                }
                catch
                {
                    // A failed Open ends the call quietly: nothing is logged and no sync starts.
                    return;
                }
            }

            try
            {
                deviceID = commLibrary.GetDeviceId();
                deviceID = deviceID.Replace("\n", "");
                templatePath = commLibrary.GetTemplateLibraryPath();
                imagePath = commLibrary.GetImageLibraryPath();

                DirectoryType directory = commLibrary.GetFiles(templatePath);
                TemplateFiles = directory.TopLevelFiles;

                directory = commLibrary.GetFiles(imagePath);
                ImageFiles = directory.TopLevelFiles;
            }
            catch
            {
                // Any failure while querying the printer ends this call before any local folder is
                // created.
                bError = true;
            }

            if (bError) return;

            // Both folders share the per-device root, for example
            // LocalApplicationData\DYMO\deviceID\Templates and
            // LocalApplicationData\DYMO\deviceID\Images.
            TempPath = CheckTemplatePath();
            imgTempPath = TempPath;

            TempPath = Path.Combine(TempPath, "Templates");
            imgTempPath = Path.Combine(imgTempPath, "Images");

            if (!Directory.Exists(TempPath))
            {
                Directory.CreateDirectory(TempPath);
            }

            if (!Directory.Exists(imgTempPath))
            {
                Directory.CreateDirectory(imgTempPath);
            }

            //To detect , manually copied from printer
            if (bIDDetectorRunning && Directory.GetFiles(TempPath).Length != 0
                 && Directory.GetFiles(imgTempPath).Length != 0)
            {
                // When the launcher is running and both local folders already hold files, the
                // existing copies are kept and no background run starts.
                return;
            }

            // The worker is created once and its handlers are attached only here. Later calls
            // reuse it without adding duplicate handlers.
            if (bgWorker == null)
            {
                bgWorker = new BackgroundWorker();
                bgWorker.DoWork += bgWorker_DoWork;
                bgWorker.RunWorkerCompleted += bgWorker_RunWorkerCompleted;
            }

            if (!bgWorker.IsBusy)
            {
                // printerName is passed as the argument, but DoWork works only from the fields set
                // above.
                syncStarted = true;
                bgWorker.RunWorkerAsync(printerName);
            }
        }

        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // BackgroundWorker raises this on the starting thread's synchronization context when
            // it has one, and raises it even if DoWork throws, so the flag is reset after every
            // run.
            syncStarted = false;
        }

        /// <summary>
        /// Runs on a pool thread. The named mutex is awaited before the sync, and ReleaseMutex in
        /// finally runs only when this thread holds it.
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (commLibrary != null)
            {
                // Every process that opens a mutex with this name shares it, so a run waits for
                // other holders and they wait for it.
                using (var m = new Mutex(false, "DYMOIDMutex"))
                {
                    bool ownsMutex = false;
                    try
                    {
                        // There is no timeout: the worker blocks until the mutex is free or
                        // abandoned.
                        m.WaitOne();
                        ownsMutex = true;
                        SyncedTemplateList = Directory.GetFiles(TempPath);
                        SyncedImageList = Directory.GetFiles(imgTempPath);
                        // Stale local files are deleted before any download, using the printer
                        // lists read by SycToPrinter.
                        CheckFileMissmatched();
                        foreach (FileType FileInfo in TemplateFiles)
                        {
                            if (extArray.Contains(FileInfo.FileExtension))
                                SyncFileToLocal(FileInfo.FileNameNoPath);
                        }

                        // Every top-level image file on the printer is considered, whatever its
                        // extension.
                        foreach (FileType FileInfo in ImageFiles)
                        {
                            SyncFileToLocalImage(FileInfo.FileNameNoPath);
                        }
                    }
                    catch (AbandonedMutexException exAbandoned)
                    {
                        // An abandoned named mutex is logged and released once, here or in the
                        // finally block.
                        Logger.Exception(exAbandoned);
                        // Only the wait throws this, and an abandoned wait still grants the mutex.
                        ownsMutex = true;
                        // The exception comes from WaitOne, so in this run no file was deleted or
                        // downloaded.
                        if (exAbandoned.Mutex != null)
                        {
                            exAbandoned.Mutex.ReleaseMutex();
                            ownsMutex = false;
                        }
                    }
                    catch (Exception exception)
                    {
                        // A failure on one file stops the remaining files for this run. The mutex
                        // is still released in finally, because ownsMutex is already true.
                        Logger.Exception(exception);
                    }
                    finally
                    {
                        if (ownsMutex)
                        {
                            m.ReleaseMutex();
                        }
                        // Published after every run that reached the mutex, whether or not the
                        // sync succeeded, and from the worker thread.
                        if (EventAggregator != null)
                        {
                            MutexReleasedEvent = EventAggregator.GetEvent<MutexReleasedEvent>();
                            MutexReleasedEvent.Publish(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To Sync File to Local 
        /// </summary>
        /// <param name="fileName">File Name </param>
        private void SyncFileToLocal(string fileName)
        {
            if ((SyncedTemplateList == null || SyncedTemplateList.Length == 0) || (!SyncedTemplateList.Contains(fileName)))
            {
                string localFilePath = string.Format("{0}{1}{2}", TempPath, GetPathSeparator(TempPath), fileName);
                // An existing local file is never downloaded again, so a changed printer file with
                // the same name keeps its older local copy.
                if (!File.Exists(localFilePath))
                {
                    // The printer path is joined with whichever separator the printer's library
                    // path already uses.
                    string printerFilePath = string.Format("{0}{1}{2}", templatePath, GetPathSeparator(templatePath), fileName);
                    try
                    {
                        commLibrary.GetFile(printerFilePath, localFilePath);
                    }
                    catch
                    {
                        // One retry only. A second failure propagates to DoWork, which logs it and
                        // stops the run.
                        commLibrary.GetFile(printerFilePath, localFilePath);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same rules as SyncFileToLocal, but uses the image folders and the image
        /// snapshot.
        /// </summary>
        private void SyncFileToLocalImage(string fileName)
        {
            if ((SyncedImageList == null || SyncedImageList.Length == 0) || (!SyncedImageList.Contains(fileName)))
            {
                string localFilePath = string.Format("{0}{1}{2}", imgTempPath, GetPathSeparator(imgTempPath), fileName);
                if (!File.Exists(localFilePath))
                {
                    string printerFilePath = string.Format("{0}{1}{2}", imagePath, GetPathSeparator(imagePath), fileName);
                    try
                    {
                        commLibrary.GetFile(printerFilePath, localFilePath);
                    }
                    catch
                    {
                        commLibrary.GetFile(printerFilePath, localFilePath);
                    }
                }
            }
        }

        /// <summary>
        /// To delete local file
        /// </summary>
        private void CheckFileMissmatched()
        {
            // A local file survives only if its bare name equals, case-sensitively, the FileName
            // of some printer file. For example, if the printer lists A and B and the local folder
            // holds A and C, then C is deleted. Every printer template counts here, not only those
            // with an extension in extArray.
            List<string> PrinterTemplateFiles = TemplateFiles.Select(f => f.FileName).ToList();
            if (SyncedTemplateList != null && SyncedTemplateList.Length != 0)
            {
                foreach (string SyncedFile in SyncedTemplateList)
                {
                    string LocalFile = Path.GetFileName(SyncedFile);
                    if (!PrinterTemplateFiles.Contains(LocalFile))
                    {
                        // The existence check skips files already removed since the snapshot was
                        // taken.
                        if (File.Exists(SyncedFile))
                        {
                            File.Delete(SyncedFile);
                        }
                    }
                }
            }

            List<string> PrinterImageFiles = ImageFiles.Select(f => f.FileName).ToList();
            if (SyncedImageList != null && SyncedImageList.Length != 0)
            {
                foreach (string SyncedFile in SyncedImageList)
                {
                    string LocalFile = Path.GetFileName(SyncedFile);
                    if (!PrinterImageFiles.Contains(LocalFile))
                    {
                        if (File.Exists(SyncedFile))
                        {
                            File.Delete(SyncedFile);
                        }
                    }
                }
            }
        }

        private string GetPathSeparator(string path)
        {
            // Picks a backslash when the path contains one, otherwise a slash. For example,
            // "/lib/tpl" gives "/".
            string pathSeparator = @"\";
            if (!path.Contains(pathSeparator))
            {
                pathSeparator = "/";
            }
            return pathSeparator;
        }

        public void CloseCummunicationLibrary()
        {
            // Clearing the name makes the next main-caller SycToPrinter call Open the printer
            // again, even if it is the same one.
            printernameworkingon = string.Empty;
            if (commLibrary != null)
            {
                commLibrary.Close();
            }
        }

        /// <summary>
        /// Sets deviceID and TempPath to the per-device folder and creates that folder. Every
        /// exception is swallowed.
        /// </summary>
        public void SycToLegacyPrinter(IPrinterCommunication comm)
        {
            try
            {
                deviceID = comm.CommunicationLibrary.GetDeviceID();
                TempPath = CheckTemplatePath();
                Path.Combine(TempPath, "Templates");
                if (!Directory.Exists(TempPath))
                {
                    Directory.CreateDirectory(TempPath);
                }

                var BatteryLevel = comm.CommunicationLibrary.BatteryStatus;
            }
            catch { }
        }

        private string CheckTemplatePath()
        {
            // The local variable shadows the TempPath field, so this method only computes and
            // creates LocalApplicationData\DYMO\deviceID. Callers assign the field themselves.
            string TempPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            TempPath = Path.Combine(TempPath, @"DYMO\");
            TempPath = Path.Combine(TempPath, deviceID);
            if (!Directory.Exists(TempPath))
            {
                Directory.CreateDirectory(TempPath);
            }
            return TempPath;
        }
        #endregion
    }
}
