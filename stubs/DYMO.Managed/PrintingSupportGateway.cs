// Stand-in for the maker's DYMO.Managed printing gateway: the host's installed printers. On Windows they are read from WMI (Win32_Printer); elsewhere there are none.
using System;
using System.Collections.Generic;
using System.Management;
using DYMO.Common.PrinterSupport;

namespace DYMO.Managed
{
    public static class PrintingSupportGateway
    {
        public static IEnumerable<InstalledPrinter> GetPrinters()
        {
            var printers = new List<InstalledPrinter>();
            foreach (ManagementBaseObject printer in QueryPrinters(null))
            {
                printers.Add(new InstalledPrinter((string)printer["Name"], (string)printer["DriverName"]));
            }
            return printers;
        }

        /// <summary>
        /// False when the printer is unknown or set to work offline.
        /// </summary>
        public static bool IsPrinterConnected(string printerName)
        {
            foreach (ManagementBaseObject printer in QueryPrinters(printerName))
            {
                return !(bool)(printer["WorkOffline"] ?? false);
            }
            return false;
        }

        public static bool IsPrinterNetworked(string printerName)
        {
            foreach (ManagementBaseObject printer in QueryPrinters(printerName))
            {
                return (bool)(printer["Network"] ?? false);
            }
            return false;
        }

        private static IEnumerable<ManagementBaseObject> QueryPrinters(string printerName)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                yield break;
            }
            string query = "SELECT Name, DriverName, WorkOffline, Network FROM Win32_Printer";
            if (printerName != null)
            {
                query += " WHERE Name = '" + printerName.Replace("\\", "\\\\").Replace("'", "\\'") + "'";
            }
            using (var searcher = new ManagementObjectSearcher(query))
            using (ManagementObjectCollection results = searcher.Get())
            {
                foreach (ManagementBaseObject printer in results)
                {
                    yield return printer;
                }
            }
        }
    }
}
