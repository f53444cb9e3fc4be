// Stand-in for the maker's DYMO.Common printer support: installed printers and the print spooler monitor. No spooler reports to the monitor here: it watches the host's installed-printer list instead (read by DYMO.Managed, handed in by DZPrinters) and reports printers that appear and go.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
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
    /// Stand-in for the spooler monitor: after Start it reads the installed printers every few
    /// seconds. A printer that was not there before is reported as available, one that is gone as
    /// removed; those present at Start are the baseline and are not reported. Dispose stops it.
    /// </summary>
    public class SpoolerMonitor : ISpoolerMonitorGateway, IDisposable
    {
        private static readonly TimeSpan Interval = TimeSpan.FromSeconds(3);

        private readonly List<InstalledPrinter> _monitored = new List<InstalledPrinter>();
        private readonly Func<IEnumerable<InstalledPrinter>> _installedPrinters;
        private readonly object _sync = new object();
        private List<InstalledPrinter> _known;
        private Timer _timer;
        private bool _disposed;

        public SpoolerMonitor(Func<IEnumerable<InstalledPrinter>> installedPrinters)
        {
            _installedPrinters = installedPrinters;
        }

        public event EventHandler<SpoolerStatusEventArgs> OnSpoolerStatusChanged;

        public void Start()
        {
            lock (_sync)
            {
                _known = _installedPrinters().ToList();
                _timer = new Timer(state => Check(), null, Interval, Timeout.InfiniteTimeSpan);
            }
        }

        public void AddPrinterMonitor(InstalledPrinter printer)
        {
            _monitored.Add(printer);
        }

        /// <summary>
        /// Compares the installed printers with the last list by name, reports the differences
        /// and checks again after the interval.
        /// </summary>
        private void Check()
        {
            lock (_sync)
            {
                if (_disposed)
                {
                    return;
                }
                List<InstalledPrinter> now = _installedPrinters().ToList();
                foreach (InstalledPrinter printer in now.Where(printer => _known.All(known => known.Name != printer.Name)))
                {
                    OnSpoolerStatusChanged?.Invoke(this, new SpoolerStatusEventArgs(printer, EPrinterStatusChanged.printerAvailable));
                }
                foreach (InstalledPrinter printer in _known.Where(known => now.All(printer => printer.Name != known.Name)))
                {
                    OnSpoolerStatusChanged?.Invoke(this, new SpoolerStatusEventArgs(printer, EPrinterStatusChanged.printerRemoved));
                }
                _known = now;
                _timer.Change(Interval, Timeout.InfiniteTimeSpan);
            }
        }

        public void Dispose()
        {
            lock (_sync)
            {
                _disposed = true;
                _timer?.Dispose();
            }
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
