/*
 * Holds the settings for the Materials Management editor. A new state starts with a symmetric
 * label and auto-resize turned on. The copy constructor and Clone both build that default first
 * and then copy properties over it.
 */
using System;
using DYMO.Rhino.Common.EditorBaseClasses;

namespace DYMO.Rhino.MaterialsManagement
{
    [Serializable]
    public class MaterialsManagementEditorState : TemplateObjectLayoutEditorState, ICloneable
    {
        public MaterialsManagementEditorState()
            : base("MaterialsManagementEditor")
        {
            SetSymmetricLabel(true);
            IsAutoResize = true;
        }


        public MaterialsManagementEditorState(EditorState source)
            : this()
        {
            // Properties copied from source overwrite the defaults set by the parameterless
            // constructor.
            source.CopyPropertiesToOther(this);
        }

        public object Clone()
        {
            var result = new MaterialsManagementEditorState();
            CopyPropertiesToOther(result);
            return result;
        }
    }
}
