/*
 * Editor state for template-based object layout editors. It adds a template identifier and an
 * outline flag, and keeps data mappings across orientation changes.
 */
using DYMO.Rhino.Common.EditorBaseClasses;

namespace DYMO.Rhino.Common.EditorBaseClasses
{
    public class TemplateObjectLayoutEditorState : ObjectLayoutEditorState
    {
        /// <summary>
        /// Keys under which InitializeProperties registers the two values; TemplateID starts as an
        /// empty string.
        /// </summary>
        public static string TEMPLATE_ID = "TemplateID";
        public static string SHOW_OUTLINE = "ShowOutline";

        public string TemplateID
        {
            get { return GetValue<string>(TEMPLATE_ID); }
            set { SetValue<string>(TEMPLATE_ID, value); }
        }

        public bool ShowOutline
        {
            get { return GetValue<bool>(SHOW_OUTLINE); }
            set { SetValue<bool>(SHOW_OUTLINE, value); }
        }

        /// <summary>
        /// Returning false makes ObjectLayoutEditorModel skip DataMapping.Clear on orientation
        /// changes, while the label is still rebuilt.
        /// </summary>
        public override bool ClearMappingsOnOrientationChange
        {
            get
            {
                return false;
            }
        }

        public TemplateObjectLayoutEditorState(string editorName)
            : base(editorName)
        {
        }

        protected override void InitializeProperties()
        {
            base.InitializeProperties();
            AddProperty<string>(TEMPLATE_ID, string.Empty);
            AddProperty<bool>(SHOW_OUTLINE);
        }
    }
}
