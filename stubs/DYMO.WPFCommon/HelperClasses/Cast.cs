// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): a collection seen as a more derived collection type.
using System.Collections.Generic;

namespace DYMO.WPFCommon.HelperClasses
{
    /// <summary>
    /// Casts a collection of TItem to the collection type it is, so that changes made through the
    /// result reach the original.
    /// </summary>
    public static class Cast<TItem, TCollection> where TCollection : class, IEnumerable<TItem>
    {
        /// <summary>
        /// Throws InvalidCastException when the collection is not a TCollection.
        /// </summary>
        public static TCollection Convert(IEnumerable<TItem> items)
        {
            return (TCollection)items;
        }
    }
}
