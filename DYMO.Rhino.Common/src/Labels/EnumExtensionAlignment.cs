/*
 * Extension methods that turn WPF horizontal and vertical alignments into the label runtime's text
 * alignments, each handing the value straight to a TextEditorHelper conversion.
 */
using System.Windows;
using DYMO.DLS.Runtime;
using DYMO.WPFCommon.HelperClasses;
using TextAlignment = DYMO.DLS.Runtime.TextAlignment;

namespace DYMO.Rhino.Common.Labels
{
    /// <summary>
    /// The label engine's text alignments for the editor's alignments.
    /// </summary>
    public static class EnumExtensionAlignment
    {
        /// <summary>
        /// TextAlignment here is the runtime's type, aliased above so it does not clash with the
        /// WPF TextAlignment that System.Windows also brings in.
        /// </summary>
        public static TextAlignment DLSHorizontalAlignment(this HorizontalAlignment alignment)
        {
            return TextEditorHelper.getRunTimeHAlignmentFromAlignment(alignment);
        }

        public static TextVerticalAlignment DLSVerticalAlignment(this VerticalAlignment alignment)
        {
            return TextEditorHelper.getRunTimeVAlignmentFromAlignment(alignment);
        }
    }
}
