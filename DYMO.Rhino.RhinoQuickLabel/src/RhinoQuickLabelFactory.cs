/*
 * Builds and updates the quick label as a continuous label whose root cell holds a text object
 * with automatic length. Create and Update copy the symmetric flag from EditorState into LabelInfo
 * before handing off to the base factory, and Update also copies the label outline flag.
 * AddDefaultObjects creates and styles the text object, then places it in a horizontal root cell.
 * GenerateLabel builds a label from a given state and SKU by swapping SourceStrategy for the
 * duration of Create. The text-object sync and style helper always use the fixed Rhino label font,
 * whatever font was chosen.
 */
using System;
using System.Linq;
using System.Windows.Media;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Labels;
using DYMO.Rhino.Common.Labels.LabelFactories;
using DYMO.Rhino.Common.Interfaces;
using DYMO.WPFCommon.Controls;
using DYMO.WPFCommon.HelperClasses;
using CellLayoutManager = DYMO.DLS.Runtime.CellLayoutManager;
using StyleFontInfo = DYMO.DLS.Runtime.FontInfo;

namespace DYMO.Rhino.RhinoQuickLabel
{
    /// <summary>
    /// BaseLabelFactory inheritor, which is used to create and mange QuickLabel object.
    /// </summary>
    public class RhinoQuickLabelFactory : AutoLengthLabelFactory<RhinoQuickLabelEditorState>, IAutoLayout
    {
        /// <summary>
        /// Keeps the size from st and the style from EditorState but always uses
        /// RhinoFonts.LabelFontName. If building the font info throws InvalidOperationException,
        /// the size falls back to EditorState.FontSize. For example, with st at size 14 and
        /// EditorState.FontSize at 10, the result is normally 14, or 10 on the fallback path.
        /// </summary>
        private StyledText GetUpdatedStyle(string text, Color color, StyledText st)
        {
            TextStyle style;
            try
            {//user is selecting  from dropDown fonts which are not in the font collection, we are trying to update the style
             //and get fault because font is not staying in the font collection
                var fontInfo = new StyleFontInfo(RhinoFonts.LabelFontName, st.FontInfo.Size, EditorState.FontStyle);
                style = new TextStyle(fontInfo, color);
            }
            catch (InvalidOperationException)
            {
                style = new TextStyle(new StyleFontInfo(RhinoFonts.LabelFontName, EditorState.FontSize, EditorState.FontStyle), color);
            }
            return new StyledText(text, style, null);
        }

        /// <summary>
        /// Update label info and layout
        /// </summary>
        /// <param name="label"></param>
        private void UpdateObjectByAutoLayout(Label label)
        {
            //Update existed text objects on label
            foreach (TextObject textObject in label.LabelObjects.OfType<TextObject>())
            {
                // With both outline and auto-size on, the size flows the other way: from the
                // formatting model, converted from DIPs to points, into EditorState. Otherwise
                // EditorState's size is pushed onto the object. Each property is compared first,
                // so unchanged values are not reassigned.
                if (EditorState.OutlineObject && EditorState.FontAutoSize && EditorState.FontSize != EditorState.textformattingModel.ObjectFontSize)
                    EditorState.FontSize = Utils.DipToPoints(EditorState.textformattingModel.ObjectFontSize);
                else if (textObject.FontSizeInPoints != EditorState.FontSize)
                    textObject.FontSizeInPoints = EditorState.FontSize;
                if (textObject.IsOutlined != EditorState.OutlineObject)
                    textObject.IsOutlined = EditorState.OutlineObject;
                // Auto-size maps to ShrinkToFit. When it is off, the text keeps its set size.
                TextFitMode textObjectFitMode = EditorState.FontAutoSize ? TextFitMode.ShrinkToFit : TextFitMode.None;
                if (textObject.FitMode != textObjectFitMode)
                    textObject.FitMode = textObjectFitMode;
                if (textObject.Rotation != TextEditorHelper.getWidgetfromAngle(EditorState.TextRotation))
                    textObject.Rotation = TextEditorHelper.getWidgetfromAngle(EditorState.TextRotation);
                if (textObject.DymoTextBlock.Verticalized != EditorState.TextVertical)
                    textObject.DymoTextBlock.Verticalized = EditorState.TextVertical;
                TextAlignment textObjectHAlignment = TextEditorHelper.getRunTimeHAlignmentFromAlignment(EditorState.HorizontalAlignment);
                if (textObject.HorizontalAlignment != textObjectHAlignment)
                    textObject.HorizontalAlignment = textObjectHAlignment;
                var textObjectVAlignment = textObject.VerticalAlignment = TextEditorHelper.getRunTimeVAlignmentFromAlignment(EditorState.VerticalAlignment);
                if (textObject.VerticalAlignment != textObjectVAlignment)
                    textObject.VerticalAlignment = textObjectVAlignment;
                // The style is rebuilt from the current string and the SKU foreground colour, and
                // it replaces the existing one only when Equals reports a difference.
                var textObjectStyle = GetUpdatedStyle(textObject.StyledText.String, CurrentSKU.Colors.ForegroundColor, textObject.StyledText);
                if (!textObjectStyle.Equals(textObject.StyledText))
                    textObject.StyledText = textObjectStyle;
                // Color is a struct, so zeroing A on this copy leaves the SKU colour untouched. It
                // gives a fully transparent background that keeps the SKU's RGB channels.
                var background = CurrentSKU.Colors.BackgroundColor;
                background.A = 0;
                if (textObject.BackgroundColor != background)
                    textObject.BackgroundColor = background;
            }
        }

        public override Label Create()
        {
            // The flag is copied from the editor state on every call, ahead of base.Create.
            LabelInfo.SymetricLabel = EditorState.SymmetricLabel;
            return base.Create();
        }

        public override void Update(Label label)
        {
            LabelInfo.SymetricLabel = EditorState.SymmetricLabel;
            // Unlike Create, Update also pushes the outline flag for the whole label.
            label.IsOutlined = EditorState.OutlineLabel;
            base.Update(label);
        }

        protected override void AddDefaultObjects(Label label)
        {
            var textObj = LabelObjectHelpers.CreateLabelObject(ToolboxItemType.TextObject);
            // If the created object is not a TextObject, this styling is skipped, but the object
            // is still placed in the cell below.
            if (textObj is TextObject)
            {
                var t = textObj as TextObject;
                t.ForegroundColor = ForegroundColor;
                t.StyledText = StyledText(string.Empty);
                t.FitMode = TextFitMode.ShrinkToFit;
                var background = CurrentSKU.Colors.BackgroundColor;
                background.A = 0;
                t.BackgroundColor = background;
                t.UseFullFontHeight = false;
            }
            var continuousLabel = (ContinuousLabel)label;
            // Existing cells are cleared only when the label already has objects. A label with no
            // objects keeps whatever subcells it had before the new cell is appended.
            if (continuousLabel.LabelObjects.Any())
                continuousLabel.RootCell.Subcells.Clear();

            continuousLabel.RootCell.SubcellsOrientation = CellLayoutManager.Orientation.Horizontal;
            continuousLabel.RootCell.Subcells.Add(new CellLayoutManager.Cell(CellLayoutManager.Orientation.Horizontal, CellLayoutManager.LengthMode.Automatic, 0, textObj));
        }

        public Label GenerateLabel(AutoLayoutEditorState state, IDZConsumable sku)
        {
            // The current source is saved and restored after Create, so the factory's normal
            // source is back once the label is built. The cast throws if state is not a
            // RhinoQuickLabelEditorState.
            var oldSource = SourceStrategy;
            SourceStrategy = new ParameterFactorySource<RhinoQuickLabelEditorState>((RhinoQuickLabelEditorState)state, sku);
            var label = Create();
            SourceStrategy = oldSource;
            return label;
        }

        /// <summary>
        /// The virtual hook does nothing here, so preview data mapping leaves the label unchanged
        /// unless a subclass overrides it.
        /// </summary>
        public virtual void UpdateLabelAfterMapDataForPreview(Label label, AutoLayoutEditorState state, IDZConsumable sku)
        {
        }
    }
}
