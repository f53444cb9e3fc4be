/*
 * Builds and refreshes continuous pipe-marking labels from the editor state and the current
 * consumable. Create and Update both hand the label and one text object to the selected
 * configuration, set the label's minimum length from it (TWIPS converted to DIPS), then push the
 * editor's text formatting onto every text object. Update skips this work when nothing it tracks
 * has changed since its last full pass. GenerateLabel builds a label from an explicit state and
 * consumable by swapping the source strategy around Create.
 */
using System;
using System.Linq;
using System.Windows.Media;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Labels;
using DYMO.Rhino.Common.Labels.LabelFactories;
using DYMO.Rhino.PipeMarking.Configurations;
using DYMO.WPFCommon.Controls;
using DYMO.WPFCommon.HelperClasses;

namespace DYMO.Rhino.PipeMarking
{
    public class PipeMarkingLabelFactory : AutoLengthLabelFactory<PipeMarkingEditorState>, IAutoLayout
    {
        /// <summary>
        /// Text object handed to the configuration on the previous call; reused when the label does
        /// not hold exactly one text object.
        /// </summary>
        private TextObject _lastTextObject;
        /// <summary>
        /// Values from the last build read by Update's early-exit test; _prevSku is compared by
        /// reference and _prevEditorState holds a clone.
        /// </summary>
        private EFlowDirection _prevFlowDirection;
        private EPipeConfiguration _prevPipeConfig;
        private IConsumable _prevSku;
        private PipeMarkingEditorState _prevEditorState;

        /// <summary>
        /// The symmetric setting is copied into the label info before base.Create runs.
        /// </summary>
        public override Label Create()
        {
            ((ContinuousLabelInfo)LabelInfo).SymetricLabel = EditorState.SymmetricLabel;

            var createdLabel = base.Create();

            var continuousLabel = createdLabel as ContinuousLabel;
            if (continuousLabel == null)
                return createdLabel;
            
            EditorState.CurrentLabelConfiguration.UpdateLabel(continuousLabel, GetTextObject(continuousLabel), 
                EditorState.FlowDirection, EditorState.PipeDiameter, CurrentSKU);

            // GetMinLength works in TWIPS from the consumable's label width and the diameter; the
            // result is converted to DIPS for the label.
            continuousLabel.MinLengthOverride
                =LengthConverters.TwipsToDips(EditorState.CurrentLabelConfiguration.GetMinLength(CurrentSKU.LabelWidth, EditorState.PipeDiameter));

            UpdateObjectByAutoLayout(continuousLabel);

            // Only flow direction and configuration are recorded here, so until Update has
            // finished once _prevEditorState is null and Update always does the full refresh.
            _prevFlowDirection = EditorState.FlowDirection;
            _prevPipeConfig = EditorState.LabelConfiguration;
            
            return createdLabel;
        }

        // Decide which orientation to use when creating the Label
        protected override PaperOrientation Orientation { get { return EditorState.CurrentLabelConfiguration.PaperOrientation; } }

        public override void Update(Label label)
        {
            base.Update(label);
            // The early exit needs every test to hold; a configuration with
            // RequiresUpdateOnDiameter set always forces the full refresh.
            if (_prevFlowDirection == EditorState.FlowDirection
                && _prevPipeConfig == EditorState.LabelConfiguration
                && ReferenceEquals(_prevSku, CurrentSKU)
                && EditorState.CurrentLabelConfiguration.RequiresUpdateOnDiameter == false
                && _prevEditorState != null && _prevEditorState.Equals(EditorState))
            {
                return;
            }

            label.PaperOrientation = EditorState.CurrentLabelConfiguration.PaperOrientation;
            // The cast throws InvalidCastException for any label that is not a ContinuousLabel.
            var continuousLabel = (ContinuousLabel) label;
            EditorState.CurrentLabelConfiguration.UpdateLabel(continuousLabel, GetTextObject(continuousLabel), 
                EditorState.FlowDirection, EditorState.PipeDiameter, CurrentSKU);

            continuousLabel.MinLengthOverride
                = LengthConverters.TwipsToDips(EditorState.CurrentLabelConfiguration.GetMinLength(CurrentSKU.LabelWidth, EditorState.PipeDiameter));
            
            UpdateObjectByAutoLayout(label);

            _prevFlowDirection = EditorState.FlowDirection;
            _prevPipeConfig = EditorState.LabelConfiguration;
            _prevSku = CurrentSKU;
            // A clone rather than the live reference, since EditorState compared with itself would
            // always match.
            _prevEditorState = EditorState.Clone() as PipeMarkingEditorState;
        }

        private StyledText GetUpdatedStyle(string text, Color color, StyledText st)
        {
            var ts = new TextStyle(new FontInfo(RhinoFonts.LabelFontName, EditorState.FontSize, EditorState.FontStyle), color);
            return new StyledText(text, ts, null);
        }

        /// <summary>
        /// Applies the editor's outline, fit, rotation, vertical, size and alignment settings to
        /// each TextObject, then rebuilds its styled text in the label font with the current size
        /// and style, keeping its text and foreground color.
        /// </summary>
        private void UpdateObjectByAutoLayout(Label label)
        {
            foreach (var to in label.LabelObjects.OfType<TextObject>())
            {
                to.IsOutlined = EditorState.OutlineObject;
                to.FitMode = EditorState.FontAutoSize ? TextFitMode.ShrinkToFit : TextFitMode.None;
                to.Rotation = TextEditorHelper.getWidgetfromAngle(EditorState.TextRotation);
                to.DymoTextBlock.Verticalized = EditorState.TextVertical;
                to.FontSizeInPoints = EditorState.FontSize;
                to.IsOutlined = EditorState.OutlineObject;
                to.HorizontalAlignment = TextEditorHelper.getRunTimeHAlignmentFromAlignment(EditorState.HorizontalAlignment);
                to.VerticalAlignment = TextEditorHelper.getRunTimeVAlignmentFromAlignment(EditorState.VerticalAlignment);
                to.StyledText = GetUpdatedStyle(to.Data.ToString(), to.ForegroundColor, to.StyledText);
                var newBackColor = CurrentSKU.Colors.BackgroundColor;
                // Alpha 0 makes the consumable's background color fully transparent.
                newBackColor.A = 0;
                to.BackgroundColor = newBackColor;
            }
        }

        /// <summary>
        /// Uses the label's only TextObject when there is exactly one; otherwise the one from the
        /// previous call; otherwise a new empty shrink-to-fit text object, which is not added to
        /// the label here. The choice is cached for the next call.
        /// </summary>
        private TextObject GetTextObject(ContinuousLabel label)
        {
            var textObjects = label.LabelObjects.Where(p => p is TextObject).ToList();

            TextObject to;

            if (textObjects.Count() == 1)
                to = textObjects.First() as TextObject;
            else if (_lastTextObject != null)
                to = _lastTextObject;
            else
            {
                var textObject = (TextObject) LabelObjectHelpers.CreateLabelObject(ToolboxItemType.TextLabel, String.Empty, String.Empty);
                textObject.ForegroundColor = ForegroundColor;
                textObject.StyledText = StyledText(String.Empty);
                textObject.FitMode = TextFitMode.ShrinkToFit;
                textObject.UseFullFontHeight = false;

                to = textObject;
            }

            _lastTextObject = to;
            return to;
        }

		public virtual Label GenerateLabel(AutoLayoutEditorState state, IDZConsumable sku)
		{
			var previousFactorySource = SourceStrategy;
			// The state must be a PipeMarkingEditorState or the cast throws; the previous source
			// strategy is put back once Create returns.
			SourceStrategy = new ParameterFactorySource<PipeMarkingEditorState>((PipeMarkingEditorState)state, sku);
		    var label = Create();
		    SourceStrategy = previousFactorySource;
		    return label;
		}

		public virtual void UpdateLabelAfterMapDataForPreview(Label label, AutoLayoutEditorState state, IDZConsumable sku)
		{
		}
    }
}
