// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): data contracts of the filter selector.
using System.ComponentModel;
using System.Collections.Generic;

namespace DYMO.WPFCommon.Controls.FilterControl
{
    /// <summary>Order in which search matches are listed.</summary>
    public enum ESearchOrder
    {
        Default,
        Ascending,
        Descending
    }

    /// <summary>How the criteria of a filter select items.</summary>
    public enum EFilterSelectionMode
    {
        Include,
        Exclude
    }

    /// <summary>
    /// One filter: a header and the criteria offered for the item property at PropertyPath.
    /// </summary>
    public interface IFilter
    {
        string Header { get; }

        string PropertyPath { get; }

        ICollectionView Criteria { get; }
    }

    /// <summary>
    /// Items, filters and search settings shown by a FilterSelector.
    /// </summary>
    public interface IFilterData
    {
        ICollectionView Data { get; }

        List<IFilter> Filters { get; }

        ESearchOrder SearchOrder { get; }

        EFilterSelectionMode Mode { get; }

        bool UseStepMode { get; }

        string SearchFilterHeader { get; }

        string FilterHeader { get; }

        string SearchFilterPropertyHeader { get; }

        /// <summary>Binding path of the item property the search text is matched against.</summary>
        string SearchFilterPropertyName { get; }

        /// <summary>Creates filter data of the same kind for another source object.</summary>
        IFilterData createIFilterData(object adaptee);
    }
}
