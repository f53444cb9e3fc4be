/*
 * Wraps a cable size value so that list controls show its localized description as the item's
 * display text.
 */
using DYMO.Common;

namespace DYMO.Rhino.Flag.Helpers
{
    public class FlagTypeWrapper
    {
        public ECableSize CableType { get; }

        public FlagTypeWrapper(ECableSize type)
        {
            CableType = type;
        }

        public override string ToString()
        {
            return CableType.GetLocalizedDescription();
        }
    }
}
