/*
 * Exported as a generic printer for discovery, describing the LabelWriter 4XL roll printer. The
 * parameterless constructor wraps a dummy runtime printer and the other wraps a given one. Both go
 * through Initialize, which assigns Printer in the base and then sets display name and model.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using DYMO.Common;
using DYMO.DLS.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Resources.Localization;

namespace DYMO.Rhino.Common.Printers.SupportedPrinters
{
    [Export(typeof(IGenericPrinter<IConsumable>))]
    public class LW4XLPrinter : BaseRollPrinter, ICloneable
    {
        #region Constructor/DeConstructor

        [ImportingConstructor]
        public LW4XLPrinter()
        {
            Initialize(LabelWriterPrinter.CreateDummyPrinter("DYMO LabelWriter 4XL", "DYMO LabelWriter 4XL"));
        }

        public LW4XLPrinter(IDYMOLabelWriterPrinter printer)
        {
            Initialize(printer);
        }
        #endregion

        protected override void Initialize(IDYMOLabelWriterPrinter printer)
        {
            base.Initialize(printer);
            // DisplayName must be set here because the base uses it as the key when looking up
            // compatible consumables.
            DisplayName = "DYMO LabelWriter 4XL";
            PrinterModel = "DYMO LabelWriter 4XL";
        }

        #region Getter/Setters

        public override bool IsPrinterTypeOf(IDYMOLabelWriterPrinter printer)
        {
            // Substring match on the driver name, so any driver name that contains the model text
            // qualifies.
            if (printer.DriverName.Contains("DYMO LabelWriter 4XL"))
            {
                return true;  
            }

            return false;            
        }

        
        public override IDZConsumable DefaultConsumable
        {
            // The first compatible consumable, or null when the list is empty.
            get { return CompatibleConsumables.FirstOrDefault();}
        }

        #endregion

        public object Clone()
        {
            // Clone returns a new instance around a fresh dummy printer; the wrapped runtime
            // printer is not carried over.
            var clone = new LW4XLPrinter();
            return clone;
        }
    }
}
