/*
 * Holds a DataTable together with a DymoOleDataSource and gives the pair a deep copy and value
 * equality. Clone copies the table with DataTable.Copy and the source through its own Clone.
 * Equals compares sources with their Equals and tables with DataTableComparer.Compare, and both
 * instances must have the same parts set.
 */
using System;
using System.Data;

using DYMO.Common;
using DYMO.WPFCommon.DataSourceClasses;

namespace DYMO.Rhino.Common.Data
{
    public class DataAggregator : ICloneable
    {
        public DataAggregator(DataTable table, DymoOleDataSource linkSource)
        {
            this.DataTable = table;
            this.LinkSource = linkSource;
        }

        public DataTable DataTable { get; private set; }

        public DymoOleDataSource LinkSource { get; private set; }

        /// <summary>
        /// A part that is null stays null in the result. DataTable.Copy builds a new table with the
        /// schema and rows, so the copy never holds this instance's table object.
        /// </summary>
        public object Clone()
        {
            if (LinkSource == null && DataTable == null)
            {
                return new DataAggregator(null, null);
            }
            else if (DataTable != null && LinkSource == null)
            {
                return new DataAggregator(DataTable.Copy(), null);
            }
            return new DataAggregator(DataTable != null ? DataTable.Copy() : null, (DymoOleDataSource)LinkSource.Clone());
        }

        /// <summary>
        /// Branches on which of this instance's two parts are set, and then requires the other
        /// instance to match. For example, if this has only a table and the other also has a
        /// source, the result is false without the tables being compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            DataAggregator da = obj as DataAggregator;
            if (da == null)
            {
                return false;
            }
            // Two aggregators that both have a null table and a null source compare equal.
            bool result = false;
            if (LinkSource != null && DataTable != null)
            {
                if (LinkSource.Equals(da.LinkSource))
                {
                    result = DataTableComparer.Compare(DataTable, da.DataTable);
                }
            }
            else if (LinkSource == null && DataTable != null)
            {
                if (da.LinkSource == null)
                {
                    result = DataTableComparer.Compare(DataTable, da.DataTable);
                }
                else
                {
                    result = false;
                }
            }
            else if (LinkSource != null && DataTable == null)
            {
                if (da.DataTable != null)
                {
                    result = false;
                }
                else
                {
                    result = LinkSource.Equals(da.LinkSource);
                }
            }
            else
            {
                result = da.LinkSource == null && da.DataTable == null;
            }
            return result;
        }

        /// <summary>
        /// Uses the object hash, which is not derived from the table or the source, unlike Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

}
