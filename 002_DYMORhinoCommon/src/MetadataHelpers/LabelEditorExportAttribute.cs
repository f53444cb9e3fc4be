using System;
using System.ComponentModel.Composition;
using DYMO.Common;
using DYMO.Rhino.Common.Interfaces;

namespace DYMO.Rhino.Common.MetadataHelpers
{
    /// <summary>
    /// Exports a label editor view-model as an ILabelEditor under its editor name, the name that the
    /// label type's Editor property gives.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class LabelEditorExportAttribute : ExportAttribute
    {
        public LabelEditorExportAttribute(string editorName, ELabelLayoutType labelLayout)
            : base(editorName, typeof(ILabelEditor))
        {
            EditorName = editorName;
            LabelLayout = labelLayout;
        }

        public string EditorName { get; }

        public ELabelLayoutType LabelLayout { get; }
    }
}
