// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): comparer used to sort grid view columns.
using System.Collections;
using System.ComponentModel;

namespace DYMO.WPFCommon.HelperClasses
{
    /// <summary>
    /// Compares two rows by the value of PropertyName, in the given Direction.
    /// </summary>
    public interface IGridViewComparer : IComparer
    {
        ListSortDirection Direction { get; set; }

        string PropertyName { get; set; }
    }
}
