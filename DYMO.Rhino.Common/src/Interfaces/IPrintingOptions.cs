using System;
using System.Collections.Generic;

namespace DYMO.Rhino.Common.Interfaces
{
    /// <summary>
    /// The choices of one print: copies, collation, cutting, mirroring and the pages to print.
    /// </summary>
    public interface IPrintingOptions : ICloneable
    {
        int CopyCount { get; set; }

        /// <summary>
        /// With collation the whole set of labels is printed once per copy; without it each label
        /// is printed CopyCount times in a row.
        /// </summary>
        bool IsLabelCollate { get; set; }

        bool IsLabelCutRequired { get; set; }

        bool IsContentMirrored { get; set; }

        /// <summary>
        /// 1-based numbers of the pages (data rows) to print; empty means all of them.
        /// </summary>
        List<int> PageNumberList { get; set; }
    }
}
