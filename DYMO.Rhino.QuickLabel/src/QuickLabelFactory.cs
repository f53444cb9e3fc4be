/*
 * Builds and refreshes Quick labels from the editor state. Create and Update first copy the
 * symmetric-label flag onto the continuous label info. They then push font, outline, fit mode,
 * rotation, vertical text, alignment, text style and colors from the state onto every text object
 * of the label. GenerateLabel builds a label from a given state and consumable by swapping
 * SourceStrategy for the duration of one Create call. GetUpdatedStyle rebuilds each text's style
 * so it uses the label font and the current foreground color.
 */
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Labels;
using DYMO.Rhino.Common.Labels.LabelFactories;
using DYMO.WPFCommon.HelperClasses;
using System;
using System.Linq;
using System.Windows.Media;

namespace DYMO.Rhino.QuickLabel
{
    public class QuickLabelFactory : AutoLengthLabelFactory<QuickLabelEditorState>, IAutoLayout
    {
        #region Methods

        /// <summary>
        /// Keeps an existing text's font size and replaces only the font name, style and color.
        /// Empty text, or an InvalidOperationException while reading the old style, falls back to
        /// the editor's font size. The returned text carries the same string with the new style.
        /// </summary>
        private StyledText GetUpdatedStyle(string text, Color color, StyledText st)
        {
            TextStyle textStyle;

            try
            {
                if (!(st).IsEmpty)
                {
                    textStyle = new TextStyle(new FontInfo(RhinoFonts.LabelFontName, st.FontInfo.Size,
                        EditorState.FontStyle), color);
                }
                else
                {
                    textStyle = new TextStyle(new FontInfo(RhinoFonts.LabelFontName, EditorState.FontSize, EditorState.FontStyle),
                        color);
                }
            }
            catch (InvalidOperationException)
            {
                textStyle = new TextStyle(new FontInfo(RhinoFonts.LabelFontName, EditorState.FontSize, EditorState.FontStyle),
                    color);
            }

            return new StyledText(text, textStyle, null);
        }

        /// <summary>
        /// Each property is written only when it differs from the state, so values that already
        /// match are left untouched.
        /// </summary>
        private void UpdateObjectByAutoLayout(Label label)
        {
            foreach (var labelObject in label.LabelObjects.OfType<TextObject>())
            {
                // With outlining and auto-size both on and the sizes differing, the state takes
                // its size from the formatting model, converted from device-independent pixels to
                // points. In that pass the object's own size is not set.
                if (EditorState.OutlineObject && EditorState.FontAutoSize && EditorState.FontSize != EditorState.textformattingModel.ObjectFontSize)
                {
                    EditorState.FontSize = DYMO.DLS.Runtime.Utils.DipToPoints(EditorState.textformattingModel.ObjectFontSize);
                }
                else
                {
                    if (labelObject.FontSizeInPoints != EditorState.FontSize)
                    {
                        labelObject.FontSizeInPoints = EditorState.FontSize;
                    }
                }

                if (labelObject.IsOutlined != EditorState.OutlineObject)
                {
                    labelObject.IsOutlined = EditorState.OutlineObject;

                }

                // Auto-size in the state maps to auto-fit text on the object; otherwise the text
                // is not fitted.
                var tempFitMode = EditorState.FontAutoSize ? TextFitMode.AutoFitText : TextFitMode.None;

                if (labelObject.FitMode != tempFitMode)
                {
                    labelObject.FitMode = tempFitMode;
                }

                if (labelObject.Rotation != TextEditorHelper.getWidgetfromAngle(EditorState.TextRotation))
                {
                    labelObject.Rotation = TextEditorHelper.getWidgetfromAngle(EditorState.TextRotation);
                }

                if (labelObject.DymoTextBlock.Verticalized != EditorState.TextVertical)
                {
                    labelObject.DymoTextBlock.Verticalized = EditorState.TextVertical;
                }

                TextAlignment runTimeAlignment = TextEditorHelper.getRunTimeHAlignmentFromAlignment(EditorState.HorizontalAlignment);
                if (labelObject.HorizontalAlignment != runTimeAlignment)
                {
                    labelObject.HorizontalAlignment = runTimeAlignment;
                }

                TextVerticalAlignment runTimeVAlignment = labelObject.VerticalAlignment = TextEditorHelper.getRunTimeVAlignmentFromAlignment(EditorState.VerticalAlignment);
                if (labelObject.VerticalAlignment != runTimeVAlignment)
                {
                    labelObject.VerticalAlignment = runTimeVAlignment;
                }

                var newStyledText = GetUpdatedStyle(labelObject.StyledText.String, CurrentSKU.Colors.ForegroundColor, labelObject.StyledText);
                if (!newStyledText.Equals(labelObject.StyledText))
                {
                    labelObject.StyledText = newStyledText;
                }

                var newBackgroundColor = CurrentSKU.Colors.BackgroundColor;
                // Alpha zero makes the object background fully transparent while keeping the SKU's
                // color channels.
                newBackgroundColor.A = 0;
                if (labelObject.BackgroundColor != newBackgroundColor)
                {
                    labelObject.BackgroundColor = newBackgroundColor;
                }
            }
        }

        public override Label Create()
        {
            ((ContinuousLabelInfo)LabelInfo).SymetricLabel = EditorState.SymmetricLabel;

            //Create from the state
            var result = base.Create();

            // The label is built by the base from the state first; only then do its text objects
            // exist to be adjusted.
            UpdateObjectByAutoLayout(result);

            return result;
        }

        public override void Update(Label label)
        {
            ((ContinuousLabelInfo)LabelInfo).SymetricLabel = EditorState.SymmetricLabel;

            // Text objects are adjusted before the base update runs on the label.
            UpdateObjectByAutoLayout(label);

            base.Update(label);
        }

        public Label GenerateLabel(AutoLayoutEditorState state, IDZConsumable sku)
        {
            var originalStrategy = SourceStrategy;
            // The cast throws if the given state is not a Quick editor state.
            SourceStrategy = new ParameterFactorySource<QuickLabelEditorState>((QuickLabelEditorState)state, sku);

            try
            {
                return Create();
            }
            finally
            {
                // Runs even when Create throws, so the factory always returns to its previous
                // source after one generated label.
                SourceStrategy = originalStrategy;
            }
        }

        /// <summary>
        /// Does nothing here, so the label is left unchanged after data mapping for preview.
        /// </summary>
        public virtual void UpdateLabelAfterMapDataForPreview(Label label, AutoLayoutEditorState state, IDZConsumable sku)
        {
        }

        #endregion Methods
    }
}
