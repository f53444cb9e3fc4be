/*
 * Editor state for the Quick label type, registered under the editor name "QuickLabelEditor".
 * Clone builds a fresh state and has the base class copy its properties into it.
 */
using DYMO.Rhino.Common.EditorBaseClasses;
using System;

namespace DYMO.Rhino.QuickLabel
{
    [Serializable]
    public class QuickLabelEditorState : AutoLayoutEditorState, ICloneable
    {
        #region Constructors

        public QuickLabelEditorState()
            : base("QuickLabelEditor")
        {
        }

        #endregion Constructors

        #region Methods

        public object Clone()
        {
            var clonedItem = new QuickLabelEditorState();
            CopyPropertiesToOther(clonedItem);
            return clonedItem;
        }

        #endregion Methods
    }
}
