// Stand-in for the maker's DYMO.Common printer support: installed printers and the print spooler monitor (plain stand-in, no spooler here).
using System;
using System.Collections.Generic;
using DYMO.Common.PrinterSupport.Interfaces;

namespace DYMO.Common.PrinterSupport
{
    /// <summary>
    /// A printer installed on the host, by queue name and driver name.
    /// </summary>
    public class InstalledPrinter
    {
        public InstalledPrinter(string name, string driverName)
        {
            Name = name;
            DriverName = driverName;
        }

        public string Name { get; }

        public string DriverName { get; }
    }

    public enum EPrinterStatusChanged
    {
        printerAvailable,
        printerRemoved
    }

    public class SpoolerStatusEventArgs : EventArgs
    {
        public SpoolerStatusEventArgs(InstalledPrinter printer, EPrinterStatusChanged status)
        {
            Printer = printer;
            Status = status;
        }

        public InstalledPrinter Printer { get; }

        public EPrinterStatusChanged Status { get; }
    }

    /// <summary>
    /// Plain stand-in for the spooler monitor: it keeps the printers it is asked to watch and
    /// raises no events, since no print spooler reports to it here.
    /// </summary>
    public class SpoolerMonitor : ISpoolerMonitorGateway
    {
        private readonly List<InstalledPrinter> _monitored = new List<InstalledPrinter>();

#pragma warning disable CS0067 // no spooler raises it here
        public event EventHandler<SpoolerStatusEventArgs> OnSpoolerStatusChanged;
#pragma warning restore CS0067

        public void Start()
        {
        }

        public void AddPrinterMonitor(InstalledPrinter printer)
        {
            _monitored.Add(printer);
        }
    }
}

namespace DYMO.Common.PrinterSupport.Interfaces
{
    public interface ISpoolerMonitorGateway
    {
        event EventHandler<SpoolerStatusEventArgs> OnSpoolerStatusChanged;

        void Start();

        void AddPrinterMonitor(InstalledPrinter printer);
    }
}
