using System;
using System.ComponentModel.Composition;
using DYMO.Common;

namespace DYMO.Rhino.Common.MetadataHelpers
{
    /// <summary>
    /// Exports a label editor view-model under its editor name, the name that the label type's
    /// Editor property gives.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class LabelEditorExportAttribute : ExportAttribute
    {
        public LabelEditorExportAttribute(string editorName, ELabelLayoutType labelLayout)
            : base(editorName)
        {
            EditorName = editorName;
            LabelLayout = labelLayout;
        }

        public string EditorName { get; }

        public ELabelLayoutType LabelLayout { get; }
    }
}
