/*
 * Editor state for the Right to Know editor: the constructor disables auto-resize and makes the
 * label symmetric, and both copying paths start from those defaults before copying properties over
 * them.
 */
using System;
using DYMO.Rhino.Common.EditorBaseClasses;

namespace DYMO.Rhino.RightToKnow
{
    [Serializable]
    public class RightToKnowEditorState : TemplateObjectLayoutEditorState, ICloneable
    {
        public RightToKnowEditorState() : base("RightToKnowEditor") {
            IsAutoResize = false;
            SetSymmetricLabel(true);
        }

        public RightToKnowEditorState(EditorState source) : this() {
            source.CopyPropertiesToOther(this);
        }

        /// <summary>
        /// Returns a fresh default state overwritten with this instance's properties through
        /// CopyPropertiesToOther.
        /// </summary>
        public new object Clone()
        {
            RightToKnowEditorState result = new RightToKnowEditorState();
            CopyPropertiesToOther(result);
            return result;
        }
    }
}
