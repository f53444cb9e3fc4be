/*
 * Supplies the current margin as a read-only DLS runtime Thickness.
 */
using DYMO.DLS.Runtime;

namespace DYMO.Rhino.Common.Interfaces
{
    public interface ICurrentMarginSource
    {
        Thickness CurrentMargin
        {
            get;
        }
    }
}
