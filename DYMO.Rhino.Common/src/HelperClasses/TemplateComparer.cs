using System;
using System.Collections;
using System.ComponentModel;
using DYMO.Rhino.Common.Templates;
using DYMO.WPFCommon.HelperClasses;

namespace DYMO.Rhino.Common.HelperClasses
{
    /// <summary>
    /// An implementation of the IComparer interface that compares a property value
    /// of two label templates
    /// </summary>
    public class TemplateComparer : IGridViewComparer
    {
        #region Public Functions

        #region IComparer Members

        /// <summary>
        /// The IComparer method to be called when comparing objects and sorting
        /// </summary>
        /// <param name="x">the first object</param>
        /// <param name="y">the second object</param>
        /// <returns></returns>
        public virtual int Compare(object x, object y)
        {
            // Both objects must be LabelTemplate and hold PropertyName in Properties; otherwise
            // this throws.
            LabelTemplate template1 = x as LabelTemplate;
            LabelTemplate template2 = y as LabelTemplate;
            var value1 = template1.Properties[PropertyName];
            var value2 = template2.Properties[PropertyName];

            // Descending order is produced by swapping the operands rather than negating the
            // result.
            if (Direction == ListSortDirection.Ascending)
                return value1.CompareTo(value2);
            else
                return value2.CompareTo(value1);
        }

        #endregion

        #region IGridViewComparer Members

        public ListSortDirection Direction { get; set; }

        public string PropertyName { get; set; }

        #endregion

        #endregion
    }
}
