/*
 * Exported as a generic printer describing the RHINO 6000 tape printer. Both constructors go
 * through Initialize, which assigns the runtime printer (building its communication adapter in the
 * base) before setting the localized display name and the model. DriverName falls back to a fixed
 * name when the wrapped printer gives none, and that name also keys the consumable lookup.
 */
using System;
using System.ComponentModel.Composition;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Resources.Localization;

namespace DYMO.Rhino.Common.Printers.SupportedPrinters
{
    [Export(typeof(IGenericPrinter<IConsumable>))]
    public class Rhino6000Printer : BaseRhinoPrinter, ICloneable
    {
        #region Constructor/DeConstructor

        [ImportingConstructor]
        public Rhino6000Printer()
        {
            Initialize(TapePrinter.CreateDummyPrinter("RHINO 6000", "RHINO 6000+"));
        }

        public Rhino6000Printer(IDYMOTapePrinter printer)
        {
            Initialize(printer);
        }
        #endregion

        protected override void Initialize(IDYMOTapePrinter printer)
        {
            base.Initialize(printer);
            DisplayName = Loc.Rhino6000;
            PrinterModel = "RHINO 6000+";
        }

        #region Getter/Setters

        public override bool IsPrinterTypeOf(IDYMOTapePrinter printer)
        {
            // Substring match, so a driver name such as "RHINO 6000+" also matches.
            if (printer.DriverName.Contains("RHINO 6000"))
            {
                return true;
            }

            return false;
        }
        
        public override IDZConsumable DefaultConsumable
        {
            // Looks up the default tape by name in the compatible list, which is fetched through
            // DriverName.
            get { return CompatibleConsumables.GetCompatibleLabelByName("RhinoNylonBlkOnWht24mm"); }
        }
        
        public override string DriverName
        {
            get
            {
                // Covers a null Printer, for which the base returns an empty string.
                if (string.IsNullOrEmpty(base.DriverName))
                    return "RHINO 6000";
                return base.DriverName;
            }
        }
        #endregion

        public object Clone()
        {
            // Creates a fresh dummy-backed instance; the wrapped printer is not copied.
            var clone = new Rhino6000Printer();
            return clone;
        }
    }
}
