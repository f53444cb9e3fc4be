/*
 * Serializable state for the asset tracking editor, registered under the same editor name that the
 * label type and the editor view model use; every new instance starts with a symmetric label and
 * auto resize turned on.
 */
using DYMO.Common.ObjectModel;
using DYMO.Rhino.Common.EditorBaseClasses;
using System;

namespace DYMO.Rhino.AssetTracking
{
    /// <summary>
    /// Class that holds state information for the editor.
    /// </summary>
    [Serializable]
    public class AssetTrackingEditorState : TemplateObjectLayoutEditorState, ICloneable
    {
        #region Properties

        #endregion

        #region Constructors

        public AssetTrackingEditorState() : base("AssetTrackingEditor")
        {
            SetSymmetricLabel(true);
            IsAutoResize = true;
        }

        public AssetTrackingEditorState(EditorState source)
            : this()
        {
            // The defaults from this() are applied first, and then the source's properties
            // overwrite them.
            source.CopyPropertiesToOther(this);
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            var c = new AssetTrackingEditorState();
            base.CopyPropertiesToOther(c);
            return c;
        }

        #endregion

    }
}
