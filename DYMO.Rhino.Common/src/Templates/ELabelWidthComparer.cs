using DYMO.Common;
using System.Collections.Generic;

namespace DYMO.Rhino.Common.Templates
{
    /// <summary> 
    /// Compares two <see cref="ELabelWidth"/> values
    /// </summary>
    public class ELabelWidthComparer : IComparer<ELabelWidth>
    {
        #region IComparer<ELabelWidth> Members

        /// <summary>
        /// Compares the specified X.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <returns></returns>
        public int Compare(ELabelWidth x, ELabelWidth y)
        {
            // Orders by the underlying enum values. For example, with values 1 and 3 the result is
            // -2. Subtraction does not overflow for small enum values.
            return (int)x - (int)y;
        }

        #endregion
    }
}
