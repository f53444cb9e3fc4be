using System;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.WPFCommon.Controls.FormattingBarControls;

namespace DYMO.Rhino.RhinoQuickLabel
{
    [Serializable]
    public class RhinoQuickLabelEditorState : AutoLayoutEditorState, ICloneable
    {
        /// <summary>
        /// The name passed to the base must match the Editor name set on the label type and the one
        /// in the editor view model's export attribute, spelling included.
        /// </summary>
        public RhinoQuickLabelEditorState()
            : base("RhinQuickLabelEditor")
        {
        }

        /// <summary>
        /// Create a Formatting model 
        /// </summary>
        /// <returns></returns>
        protected override TextFormattingModel CreateFormattingModel()
        {
            var formattingModel = base.CreateFormattingModel();
            // Font changes are switched off because the factory always builds text styles from the
            // fixed label font name.
            formattingModel.DisableFontChange = true;
            return formattingModel;
        }

        /// <summary>
        /// Implementing ICloneable
        /// Creates a new state instance and copies the properties from the current instance to it
        /// </summary>
        /// <returns></returns>
        public new object Clone()
        {
            // Clone must build this concrete type so the copy keeps the font-change lock from
            // CreateFormattingModel.
            var newObj = new RhinoQuickLabelEditorState();
            CopyPropertiesToOther(newObj);
            return newObj;
        }
    }
}
