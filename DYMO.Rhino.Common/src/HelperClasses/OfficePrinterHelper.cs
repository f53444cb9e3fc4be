using System;
using System.IO;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;

using DYMO.Common;
using DYMO.Common.PrinterSupport;
using DYMO.Managed;
using DYMO.DLS.Runtime.PrinterSupport;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Printers;
using DYMO.Rhino.Common.Resources.Localization;
using System.Drawing.Printing;
using System.Printing;
using System.Collections.Generic;

namespace DYMO.Rhino.Common.HelperClasses
{
    /// <summary>
    /// Helper class which gets the list of Printers installed on office.
    /// </summary>
    public static class OfficePrinterHelper
    {

        /// <summary>
        /// Flag combination of status values kept as a constant.
        /// </summary>
        public const EOfficePrinterStatus eReadyStatus = EOfficePrinterStatus.Degraded |
                                                   EOfficePrinterStatus.Unknown |
                                                   EOfficePrinterStatus.PredFail;

        public const string imageFax = "pack://application:,,,/DYMO.Rhino.Common;component/Resources/Images/PrinterImages/Fax.png";
        public const string imageNPrinter = "pack://application:,,,/DYMO.Rhino.Common;component/Resources/Images/PrinterImages/NetworkPrinter.png";
        public const string imagePrinter = "pack://application:,,,/DYMO.Rhino.Common;component/Resources/Images/PrinterImages/printer.png";

        /// <summary>
        /// Gets the list of printers installed on office.
        /// </summary>
        /// <returns>List of installed office printers</returns>
        public static ObservableCollection<IOfficePrinterDescriptor> GetOfficePrinters()
        {
            // Lists installed printers except those whose driver name is a key in
            // PrinterInfoDictionary.
            ObservableCollection<IOfficePrinterDescriptor> officePrinters = new ObservableCollection<IOfficePrinterDescriptor>();

            foreach (InstalledPrinter printer in PrintingSupportGateway.GetPrinters())
            {
              // Filter out printers which are not for office (LabelWriter, Label point and Printer4XL)
              if (!PrinterInfoDictionary.Instance.ContainsKey(printer.DriverName))
              {
                officePrinters.Add(SetOfficePrinterDescriptor(printer));
              }
            }
            return officePrinters;
        }

        /// <summary>
        /// Fetch the current state of Office printer.
        /// </summary>
        /// <param name="printerName">Name of the printer</param>
        /// <returns>State of printer (ready, offline)</returns>
        public static String FetchOfficePrinterStatus(String printerName)
        {
            // Only reports connected or not; any other queue state reads as Ready.
            String strStatus = PrintOptionsLoc.Ready.ToString();
            if (!PrintingSupportGateway.IsPrinterConnected(printerName))
            {
                strStatus = PrintOptionsLoc.Offline.ToString();
            }
            return strStatus;
        }

        /// <summary>
        /// Get the Printer name in format "[remote PC] \ printer On Name"
        /// </summary>
        /// <param name="serverName">Name of the remote PC on which printer is connected</param>
        /// <param name="pName">Printer name</param>
        /// <returns>Formatted printer name</returns>
        private static String GetDisplayName(String serverName, String pName)
        {
            // Example: server "\\\\PC1" and printer "\\\\PC1\\Laser" become "Laser", the localized
            // "On", then "PC1".
            String newServerName = serverName.Replace("\\", "");
            pName = pName.Replace(serverName + "\\", "");
            pName = pName + " " + PrintOptionsLoc.On + " " + newServerName;
            return pName;
        }
        /// <summary>
        /// Create the the icon object for printer based on image path.
        /// </summary>
        /// <param name="imagePath">The path of the image</param>
        /// <returns>Bitmap object</returns>
        private static BitmapImage createBitmapImage(string imagePath)
        {
            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            // Pack URIs need the application's pack scheme registered, which a running WPF
            // application provides.
            bitmap.UriSource = new Uri(imagePath);
            bitmap.EndInit();
            return bitmap;
        }

        /// <summary>
        /// Gets the instance of IOfficePrinterDescriptor (containing printer information like status, print jobs, icon etc)
        /// </summary>
        /// <param name="printer">Printer instance whose information has to be fetched</param>
        /// <returns>IOfficePrinterDescriptor containing the printer information</returns>
        public static IOfficePrinterDescriptor SetOfficePrinterDescriptor(InstalledPrinter printer)
        {
            bool isConnected = PrintingSupportGateway.IsPrinterConnected(printer.Name);
            bool isNetworked = PrintingSupportGateway.IsPrinterNetworked(printer.Name);

            string imagePath = imagePrinter;
            // Fax is matched against the driver name; the fax icon wins over the network icon.
            if (printer.DriverName.Contains(PrintOptionsLoc.FAX.ToString()))
            {
                imagePath = imageFax;
            }
            else if(isNetworked)
            {
                imagePath = imageNPrinter;
            }

            // This settings object is filled in but not read afterwards in this method.
            PrinterSettings ps = new PrinterSettings();
            
            ps.PrinterName = printer.Name;
            String strPrintJobs = "";
            String status = PrintOptionsLoc.Offline.ToString();
            if (isConnected)
            {
                status = PrintOptionsLoc.Ready.ToString();
                // Queue job counts are only queried for connected printers.
                strPrintJobs = RetrieveJobStatus(printer, isNetworked);
            }
            bool isDefault = false;
            // A new PrinterSettings starts on the system default printer, so a name match marks
            // this printer as default.
            PrinterSettings localPrinter = new PrinterSettings();
            if (localPrinter.PrinterName.Equals(printer.Name))
            {
                isDefault = true;
            }
            // The printer name is passed both as the name and as the display value.
            IOfficePrinterDescriptor officePrinterDescriptor = new OfficePrinterDescriptor(printer.Name,
                                                                                           status,
                                                                                           strPrintJobs,
                                                                                           printer.Name,
                                                                                           createBitmapImage(imagePath),
                                                                                           isDefault);
            return officePrinterDescriptor;
        }

        /// <summary>
        /// Retrieves the print job status for the printer.
        /// </summary>
        /// <param name="printer">Printer instance</param>
        /// <param name="isNetworked">Tells whether the printer is networked or not</param>
        /// <returns>Number of print jobs.</returns>
        private static String RetrieveJobStatus(InstalledPrinter printer, bool isNetworked)
        {
            String jobsStatus = "";
            
            PrintServer localPrintServer = null;
            
            // Get the printer name: has to be local printer name in case of networked printer.
            string pName = printer.Name;
            PrintQueue printQueue;
            if (isNetworked)
            {
                // For a network name such as "\\\\SRV\\Q", the last part is the queue and the rest
                // is the server path.
                List<String> pNameArray = new List<String>(printer.Name.Split('\\'));
                pName = System.IO.Path.GetFileName(printer.Name);
                List<String> newlist = pNameArray.GetRange(0, pNameArray.Count - 1);
                localPrintServer = new PrintServer(String.Join(@"\", newlist));
            }
            else
            {
                localPrintServer = new PrintServer();
            }
            // The constructor throws if the queue cannot be opened on that server.
            printQueue = new PrintQueue(localPrintServer, pName);
            // With no jobs the result stays empty; otherwise it reads " : 3 " plus the localized
            // documents text.
            if (printQueue.NumberOfJobs > 0)
                jobsStatus = " : " + printQueue.NumberOfJobs.ToString() + " " + PrintOptionsLoc.DocumentsStatus;
            return jobsStatus;
        }
    }
}
