/*
 * Trims a job file's data table to at most 999 rows, but only when the conversion flags include
 * DataRowReduction. It is exported through MEF as an IJobFileConverter.
 */
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.JobFile;
using System.ComponentModel.Composition;

namespace DYMO.Rhino.Common.JobFile
{
    [Export(typeof(IJobFileConverter))]
    public class DataRowReductionConverter : IJobFileConverter
    {
        static readonly int MAX_ROWS = 999;

        public void Transform(JobFile jobFile, EJobFileConversionType parameters)
        {
            // Returns without trimming when the DataRowReduction flag is not set.
            if (!parameters.HasFlag(EJobFileConversionType.DataRowReduction)) return;
            if (jobFile.DataTable.Rows.Count > MAX_ROWS)
            {
                // Removes everything from index 999 to the end: 1200 rows lose the last 201 and
                // keep rows 0 to 998.
                jobFile.DataTable.Rows.RemoveRange(MAX_ROWS, jobFile.DataTable.Rows.Count - MAX_ROWS);
            }
        }
    }
}
