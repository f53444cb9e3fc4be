/*
 * Supplies defaults for every generic printer. Display name and model are settable, while name,
 * driver name and default consumable are left to subclasses. Unless overridden, a printer reports
 * itself as not connected, as a dummy, and with an empty compatible consumable list.
 */
using System.ComponentModel.Composition;
using System.Windows;
using DYMO.DLS.Runtime;
using DYMO.Printer.Communication.Base;
using DYMO.Rhino.Common.Cassettes;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.Printers.PrinterCommunication;
using DYMO.Rhino.Common.Resources.Localization;
using DYMO.Rhino.Common.Settings;
using Microsoft.Practices.ServiceLocation;
using DYMO.DLS.Common;

namespace DYMO.Rhino.Common.Printers.SupportedPrinters
{
    public abstract class BasePrinter<T> : IGenericPrinter<T> where T : IConsumable
    {
        public virtual string DisplayName { get; set; }
        public virtual string PrinterModel { get; set; }

        public abstract string PrinterName { get; }
        public abstract string DriverName { get; }

        public virtual string Id
        {
            get
            {
                // Joins driver name and printer name with no separator, so "A" + "BC" and "AB" +
                // "C" produce the same Id.
                return DriverName + PrinterName;
            }
        }

        public abstract T DefaultConsumable { get; }

        public virtual bool IsConnected
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsDummy
        {
            get { return true; }
        }

        public virtual IConsumableList<T> CompatibleConsumables
        {
            // Builds a new empty list on each read, so anything added to it is not kept.
            get { return new ConsumableList<T>(); }
        }

    }
}
