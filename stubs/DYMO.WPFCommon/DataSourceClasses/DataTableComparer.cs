// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): value comparison of data tables.
using System.Data;

namespace DYMO.WPFCommon.DataSourceClasses
{
    public static class DataTableComparer
    {
        /// <summary>
        /// True when both tables are null, or both have the same column names in the same order and
        /// the same rows with equal cell values.
        /// </summary>
        public static bool Compare(DataTable first, DataTable second)
        {
            if (first == null || second == null)
            {
                return first == null && second == null;
            }
            if (first.Columns.Count != second.Columns.Count || first.Rows.Count != second.Rows.Count)
            {
                return false;
            }
            for (int c = 0; c < first.Columns.Count; c++)
            {
                if (first.Columns[c].ColumnName != second.Columns[c].ColumnName)
                {
                    return false;
                }
            }
            for (int r = 0; r < first.Rows.Count; r++)
            {
                for (int c = 0; c < first.Columns.Count; c++)
                {
                    if (!Equals(first.Rows[r][c], second.Rows[r][c]))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
