namespace DYMO.Rhino.ArcFlash
{
    using System;
    using DYMO.Rhino.Common.EditorBaseClasses;

    /// <summary>
    /// ArcFlashLabelEditor State. It includes all component specific state that needs to be 
    /// serialized like standard font size, justification, .......
    /// </summary>
    [Serializable]
    public class ArcFlashEditorState : TemplateObjectLayoutEditorState, ICloneable
    {
        /// <summary>
        /// New editor state starts with auto-resize off and symmetric labels on; the copy
        /// constructor and Clone both run this first, so any copied properties override these
        /// defaults.
        /// </summary>
        public ArcFlashEditorState()
            : base("ArcFlashEditor")
        {
            IsAutoResize = false;
            SetSymmetricLabel(true);
        }

        public ArcFlashEditorState(EditorState source):this()
        {
            // Values from the source overwrite the defaults set by the chained parameterless
            // constructor.
            source.CopyPropertiesToOther(this);
            
        }

        #region ICloneable Members

        // create a copy of this instance
        public object Clone()
        {
            ArcFlashEditorState clonedState = new ArcFlashEditorState();
            // Copying onto a fresh instance reuses the same property copy as the source
            // constructor, so the clone keeps every copied property rather than the defaults.
            CopyPropertiesToOther(clonedState);

            return clonedState;
        }

        #endregion
    }
}
