/*
 * An XTL runtime printer over DZ consumables that reports its maximum tape width.
 */
using DYMO.DLS.Runtime;

namespace DYMO.Rhino.Common.Interfaces
{
    public interface IXTLPrinter : IRuntimePrinter<IDZConsumable, IDYMODZPrinter> 
    {
        double MaxTapeWidth { get; }
    }
}
