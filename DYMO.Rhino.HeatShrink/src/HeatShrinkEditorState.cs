/*
 * Holds the heat-shrink editor's serializable, cloneable settings on top of the object-layout
 * state. The constructor turns on symmetric labels and auto-resize, and picks the orientation from
 * the current SKU. The copy constructor and Clone both start from those defaults and then overlay
 * another state's properties. ShowOutline is kept in the base's named property store.
 */
using DYMO.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using System;

namespace DYMO.Rhino.HeatShrink
{
    /// <summary>
    /// Represents Heat Shrink specific editor state
    /// </summary>
    [Serializable]
    public class HeatShrinkEditorState : ObjectLayoutEditorState, ICloneable
    {
        public HeatShrinkEditorState() : base("HeatShrinkEditor")
        {
            SetSymmetricLabel(true);
            IsAutoResize = true;
            // Landscape when ValueInCommon reports the SKU layout type sharing the Horizontal
            // value, Portrait otherwise.
            Orientation = CurrentSKU.LabelLayoutType.ValueInCommon(DYMO.Common.ELabelLayoutType.Horizontal) ? DYMO.Common.PaperOrientation.Landscape : DYMO.Common.PaperOrientation.Portrait;
        }

        public HeatShrinkEditorState(EditorState source) : this()
        {
            source.CopyPropertiesToOther(this);
        }

        protected override void InitializeProperties()
        {
            base.InitializeProperties();
            // Registering the name here is what lets the ShowOutline getter and setter use
            // GetValue and SetValue.
            AddProperty<bool>("ShowOutline");
        }

        public bool ShowOutline
        {
            get { return GetValue<bool>("ShowOutline"); }
            set { SetValue<bool>("ShowOutline", value); }
        }

        #region ICloneable

        public object Clone()
        {
            HeatShrinkEditorState state = new HeatShrinkEditorState();
           // Overwrites the defaults set by the constructor with this state's values.
           CopyPropertiesToOther(state);

            return state;
        }

        #endregion ICloneable
    }
}
