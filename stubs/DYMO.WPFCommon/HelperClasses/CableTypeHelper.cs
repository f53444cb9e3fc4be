// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): list of cable types for the cable editors.
using System;
using System.Collections.Generic;
using DYMO.Common;

namespace DYMO.WPFCommon.HelperClasses
{
    /// <summary>
    /// One cable type as offered in a list; it shows as the localized description of the type.
    /// </summary>
    public class CableTypeWrapper
    {
        public CableTypeWrapper(ECableSize cableType)
        {
            CableType = cableType;
        }

        public ECableSize CableType { get; private set; }

        public override string ToString()
        {
            return CableType.GetLocalizedDescription();
        }
    }

    public static class CableTypeHelper
    {
        /// <summary>
        /// One wrapper for each ECableSize value, in declaration order.
        /// </summary>
        public static List<CableTypeWrapper> CreateCableTypeList()
        {
            List<CableTypeWrapper> list = new List<CableTypeWrapper>();
            foreach (ECableSize size in Enum.GetValues(typeof(ECableSize)))
            {
                list.Add(new CableTypeWrapper(size));
            }
            return list;
        }
    }
}
