/*
 * Exported as a generic printer describing the XTL 300. Both constructors call Initialize, which
 * runs the base initialization first. It then sets the localized display name and the model string
 * that XTLPrinterDescriptor compares when choosing its icon.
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
    public class XTL300Printer : BaseXTLPrinterWithCommLib, ICloneable
    {
        #region Constructor/DeConstructor

        [ImportingConstructor]
        public XTL300Printer()
        {
            Initialize(DZPrinter.CreateDummyPrinter("DYMO XTL 300", "DYMO XTL 300"));
        }

        public XTL300Printer(IDYMODZPrinter printer)
        {
            Initialize(printer);
        }
        #endregion

        protected override void Initialize(IDYMODZPrinter printer)
        {
            base.Initialize(printer);
            
            DisplayName = Loc.MadMax;
            PrinterModel = "DYMO XTL 300";
        }
        
        public override bool IsPrinterTypeOf(IDYMODZPrinter printer)
        {
            // Substring match on the driver name.
            if (printer.DriverName.Contains("XTL 300"))
            {
                return true;  
            }
            return false;                
        }
        
        public override IDZConsumable DefaultConsumable
        {
            // Picks the default label by name from the compatible consumables.
            get { return CompatibleConsumables.GetCompatibleLabelByName("VinylBlkOnWht24mm"); }
        }

        public object Clone()
        {
            // Clone builds a new dummy-backed instance rather than copying the wrapped printer.
            var clone = new XTL300Printer();
            return clone;
        }

    }
}
