/*
 * Runs printing and tracks printers. It holds the current printer and print options, lists label
 * and office printers, and finds printers by type, name or compatible cassette. It checks cassette
 * mismatches and template compatibility, caches printer versions and device IDs, and queues print
 * jobs.
 */
using System;
using System.Collections.Generic;
using DYMO.Common;
using DYMO.DLS.Runtime;

using DYMO.Rhino.Common.Printing;

namespace DYMO.Rhino.Common.Interfaces.Services
{
    public interface IPrinterService
    {
        #region Public Methods

        void Print();

        void ShowPrintOptions();

        IGenericPrinter<IConsumable> CurrentPrinter { get; set; }

        List<IGenericPrinter<IConsumable>> Printers { get; }

        System.Collections.ObjectModel.ObservableCollection<IOfficePrinterDescriptor> OfficePrinters { get; }

        Resolution GetCurrentPrinterResolution();

        /// <summary>
        /// Returns only the printers whose runtime type is T, as the constraint on T allows.
        /// </summary>
        IEnumerable<T> GetPrintersByType<T>() where T : IGenericPrinter<IConsumable>;

        IGenericPrinter<IConsumable> GetPrinterByName(string name);

        PrintOptions CurrentPrintOptions { get; set; }
        
        void SetPrinterForCassette(IConsumable sku);

        /// <summary>
        /// Returns the first printer that is connected and takes the given cassette; the second
        /// overload also restricts the consumable type.
        /// </summary>
        IGenericPrinter<IConsumable> FirstConnectedCompatiblePrinter(string cassetteId);

        IGenericPrinter<IConsumable> FirstConnectedCompatiblePrinter(string cassetteId, EConsumableType type);

        /// <summary>
        /// Compares the reported printer status items with the job's cassette, and the result says
        /// whether they differ.
        /// </summary>
        bool CheckCassetteMismatch(System.Collections.Generic.List<Printer.Communication.Base.Events.PrinterStatusItem> lstPrintStatus);
        bool IsPrintButtonEnabled { get; set; }

        bool CheckPrintJobCassetteCompatibility();

        /// <summary>
        /// A Queue, so cached print jobs come out in the order they were added.
        /// </summary>
        Queue<PrintJobCache> PrintJobCacheQueue { get; }

        bool IsTemplateCompatible(Templates.LabelTemplate labelTemplate);

        Version GetPrinterVersion(IGenericPrinter<IConsumable> printer);

        /// <summary>
        /// With ignoreCache set, the version is read again instead of being taken from the cache
        /// used by the first overload.
        /// </summary>
        Version GetPrinterVersion(IGenericPrinter<IConsumable> printer, bool ignoreCache);

        int GetDeviceVersion(IGenericPrinter<IConsumable> printer);


        string GetCachedDeviceID();
        #endregion Public Methods
    }
}
