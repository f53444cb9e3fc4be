using DYMO.DLS.Common;
using DYMO.DLS.Runtime;

namespace DYMO.Rhino.Common.Interfaces
{
    /// <summary>
    /// A roll label printer.
    /// </summary>
    public interface IRollPrinter : IRuntimePrinter<IDZConsumable, IDYMOLabelWriterPrinter>
    {
    }
}
