/*
 * Holds the general editor's settings as keyed properties, adding a ShowOutline flag to the
 * object-layout state. Copies from another state and clones both start from a fresh default
 * instance, then overwrite it property by property.
 */
using DYMO.Rhino.Common.EditorBaseClasses;
using System;

namespace DYMO.Rhino.General
{
    [Serializable]
    public class GeneralEditorState : ObjectLayoutEditorState, ICloneable
    {
        public static string SHOW_OUTLINE = "ShowOutline";

        #region properties

        public bool ShowOutline
        {
            get => GetValue<bool>(SHOW_OUTLINE);
            set => SetValue(SHOW_OUTLINE, value);
        }

        #endregion properties

        public GeneralEditorState() : base("GeneralEditor")
        {
            SetSymmetricLabel(true);
        }

        /// <summary>
        /// The parameterless constructor runs first, so symmetric labelling is turned on before the
        /// source's properties are copied over it.
        /// </summary>
        public GeneralEditorState(EditorState source) : this()
        {
            source.CopyPropertiesToOther(this);
        }

        protected override void InitializeProperties()
        {
            base.InitializeProperties();
            AddProperty<bool>(SHOW_OUTLINE);
        }

        public object Clone()
        {
            GeneralEditorState clone = new GeneralEditorState();
            CopyPropertiesToOther(clone);
            return clone;
        }
    }
}
