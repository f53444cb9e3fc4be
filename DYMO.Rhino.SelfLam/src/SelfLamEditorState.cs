/*
 * Holds the editor settings for the SelfLam label editors. On top of the object-layout base state
 * it adds a StartCell setting, which is a pair of integers defaulting to (1, 0), and it switches
 * auto-resize on. Cloning builds a fresh default instance and copies every property into it. The
 * sheet subclass keeps the same behaviour under the editor name "SheetEditor".
 */
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.EditorBaseClasses;
using System;
using System.Collections.Generic;

namespace DYMO.Rhino.SelfLam
{
    [Serializable]
    public class SelfLamEditorState : ObjectLayoutEditorState, ICloneable
    {
        /// <summary>
        /// The parameterless constructor names the editor "SelfLamEditor" and sets landscape
        /// orientation. Clone and the copy constructor both start from it.
        /// </summary>
        public SelfLamEditorState() : base("SelfLamEditor")
        {
            IsAutoResize = true;
            Orientation = PaperOrientation.Landscape;
        }

        /// <summary>
        /// This constructor sets only auto-resize, so orientation stays at whatever the base gives
        /// it. SheetSelfLamEditorState uses this path and sets landscape itself.
        /// </summary>
        public SelfLamEditorState(string editorName)
            : base(editorName)
        {
            IsAutoResize = true;
        }

        /// <summary>
        /// Chaining to this() runs InitializeProperties first, so StartCell is registered before
        /// the source's values are copied over the defaults.
        /// </summary>
        public SelfLamEditorState(EditorState source)
            : this() // constructor chaining to make sure properties are initialized.
        {
            IsAutoResize = true;
            source.CopyPropertiesToOther(this);
        }

        public KeyValuePair<int, int> StartCell
        {
            get { return GetValue<KeyValuePair<int, int>>("StartCell"); }
            set { SetValue("StartCell", value); }
        }

        #region ICloneable Members

        public virtual object Clone()
        {
            SelfLamEditorState state = new SelfLamEditorState();
            CopyPropertiesToOther(state);
            return state;
        }

        #endregion

        protected override void InitializeProperties()
        {
            base.InitializeProperties();
            // A new state starts with StartCell key 1 and value 0.
            AddProperty("StartCell", new KeyValuePair<int, int>(1, 0), false);            
        }
    }

    [Serializable]
    public class SheetSelfLamEditorState : SelfLamEditorState
    {
        public SheetSelfLamEditorState() : base("SheetEditor")
        {
            Orientation = PaperOrientation.Landscape;
        }

        #region ICloneable Members

        /// <summary>
        /// The override makes a cloned sheet state stay a SheetSelfLamEditorState rather than
        /// dropping to the base type.
        /// </summary>
        public override object Clone()
        {
            SheetSelfLamEditorState state = new SheetSelfLamEditorState();
            CopyPropertiesToOther(state);
            return state;
        }

        #endregion

    }
}
