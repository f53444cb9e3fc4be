using System.Collections.Generic;
using DYMO.Rhino.Common.Interfaces;

namespace DYMO.Rhino.Common.Printing
{
    /// <summary>
    /// The print choices the user makes before printing; one copy of every page, uncut, unless
    /// set otherwise.
    /// </summary>
    public class PrintOptions : IPrintingOptions
    {
        public PrintOptions()
        {
            CopyCount = 1;
            PageNumberList = new List<int>();
        }

        public int CopyCount { get; set; }

        public bool IsLabelCollate { get; set; }

        public bool IsLabelCutRequired { get; set; }

        public bool IsContentMirrored { get; set; }

        public List<int> PageNumberList { get; set; }

        /// <summary>
        /// The copy has its own page list, so changing one does not change the other.
        /// </summary>
        public object Clone()
        {
            var clone = (PrintOptions)MemberwiseClone();
            clone.PageNumberList = PageNumberList == null ? null : new List<int>(PageNumberList);
            return clone;
        }
    }
}
