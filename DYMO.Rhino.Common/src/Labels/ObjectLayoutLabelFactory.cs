/*
 * Variable-length label factory for the object-layout editor. It takes its lengths from
 * ObjectLayoutEditorState with a floor of MIN_DISTANCE, and it seeds new labels with one
 * transparent-background, left-aligned, shrink-to-fit text object covering the printable area.
 * Update returns early for mismatched paper, defers to the base update when auto-resize is off,
 * and otherwise either refreshes the label info or rescales existing objects through
 * LabelFactoryHelper.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.WPFCommon.Controls;
using DYMO.WPFCommon.HelperClasses;

namespace DYMO.Rhino.Common.Labels
{
    public class ObjectLayoutLabelFactory : VariableLengthLabelFactory<ObjectLayoutEditorState>
    {
        public ObjectLayoutLabelFactory()
        {
        }

        /// <summary>
        /// Returns false when there is no editor state.
        /// </summary>
        protected bool SymmetricLabel
        {
            get
            {
                bool bSymmetric = false;
                if (EditorState != null)
                {
                    bSymmetric = EditorState.SymmetricLabel;
                }
                return bSymmetric;
            }
        }

        /// <summary>
        /// The length is never shorter than the margin-inclusive length minus the leader/trailer
        /// value: with 3000 including margins, 500 of leader/trailer and a state length of 2000,
        /// the result is 2500.
        /// </summary>
        protected override double LabelLength
        {
            get
            {
                return Math.Max(EditorState.LabelLength, 
                    LabelLengthWithMargins - EditorState.CurrentLeaderTrailerValue());
            }
        }


        protected override double LabelLengthWithMargins
        {
            get
            {
                // The floor keeps the length with margins from dropping below MIN_DISTANCE.
                return Math.Max(EditorState.LabelLengthWithMargins, ObjectLayoutEditorState.MIN_DISTANCE);
            }
        }



        protected override void AddDefaultObjects(Label label)
        {
            // Assumes the label is a DieCutLabel, which is what the base Create builds.
            DieCutObjectInfoCollection infos = (label as DieCutLabel).ObjectInfos as DieCutObjectInfoCollection;

            DYMO.WPFCommon.Controls.ToolboxItemType type = DYMO.WPFCommon.Controls.ToolboxItemType.Text;
            var lObject = LabelObjectHelpers.CreateLabelObject(type, string.Empty, string.Empty);
            if (lObject is TextObject)
            {
                (lObject as TextObject).UseFullFontHeight = false;
                (lObject as TextObject).DefaultTextStyleOverride = new TextStyle(
                    LabelEditFrameMediator.Instance.DefaultTextFormattingModel.fontInfor, CurrentSKU.Colors.ForegroundColor);
                (lObject as TextObject).ForegroundColor = CurrentSKU.Colors.ForegroundColor;
                Color backgroundColor = CurrentSKU.Colors.BackgroundColor;
                // Zero alpha makes the background fully transparent while keeping the SKU's
                // background RGB.
                backgroundColor.A = 0;
                (lObject as TextObject).BackgroundColor = backgroundColor;
                (lObject as TextObject).VerticalAlignment = TextVerticalAlignment.Center;
                (lObject as TextObject).HorizontalAlignment = DYMO.DLS.Runtime.TextAlignment.Left;
                (lObject as TextObject).FitMode = TextFitMode.ShrinkToFit;
            }
            // The default object's bounds are the whole printable area.
            infos.Add(new DieCutLabel.ObjectInfo(lObject, this.PrintableArea));
        }


        public override void Update(Label label)
        {
            DieCutLabel diceCutLabel = label as DieCutLabel;

            // Work continues only for custom paper with a non-die-cut SKU, or standard paper with
            // a die-cut SKU; the other two combinations return unchanged.
            if ((diceCutLabel.LabelInfo.CustomPaperInfo == null && !CurrentSKU.IsDieCut) ||
                (diceCutLabel.LabelInfo.CustomPaperInfo != null && CurrentSKU.IsDieCut))
            {
                return;
            }

            if (!EditorState.IsAutoResize)
            {
                base.Update(label);
                return;
            }
            else
            {
                // With no custom paper info, auto-resize refreshes the label info and adds a
                // default object only when the label has none, instead of rescaling existing ones.
                if (diceCutLabel.LabelInfo.CustomPaperInfo == null)
                {
                    diceCutLabel.LabelInfo = LabelInfo as DYMO.DLS.Runtime.DieCutLabelInfo;
                    if (!label.LabelObjects.Cast<LabelObject>().Any())
                        AddDefaultObjects(diceCutLabel);
                    return;
                }
                else
                {
                    // For this editor, 1 holds the vertical factor at 1 in AutoResizeUpdate, so
                    // only horizontal positions and sizes are scaled.
                    int addjust = (EditorState.EditorName == "ContinuousSelfLamEditor") ? 1 : 0;
                    LabelFactories.LabelFactoryHelper.AutoResizeUpdate(diceCutLabel, PrintableArea, addjust);
                    (label as DieCutLabel).LabelInfo = LabelInfo as DYMO.DLS.Runtime.DieCutLabelInfo;

                    // After rescaling, each text object keeps its font but takes the current SKU's
                    // foreground color.
                    foreach (LabelObject lObject in label.LabelObjects)
                    {
                        if (lObject is TextObject)
                        {
                            (lObject as TextObject).DefaultTextStyleOverride = new TextStyle(
                                (lObject as TextObject).DefaultTextStyle.FontInfo, CurrentSKU.Colors.ForegroundColor);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing for this factory.
        /// </summary>
        public override void SetLabelFactory(EditorState EState, IConsumable sku)
        {

        }
    }
}
