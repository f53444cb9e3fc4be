/*
 * Builds the die-cut label for vertical breakers as a stack of auto-layout text objects, one per
 * breaker, from top to bottom. Each object is as tall as the breaker height times its pole count,
 * with optional one-point horizontal line separators between them. The label length comes from the
 * same per-pole length and the total pole count. AddDefaultObjects clears and refills the label's
 * object list in one pass. It turns the label's change events off while it adds objects and turns
 * them back on at the last breaker, so one final update fires.
 */
using System.Linq;
using System.Windows.Media;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Labels;
using System.Windows;
using DYMO.WPFCommon.HelperClasses;

namespace DYMO.Rhino.VerticalBreaker
{
    public class VerticalBreakerLabelFactory : AutoLayoutLabelFactory<VerticalBreakerEditorState>
    {
        const int BreakerGap = 0; // twips

        public VerticalBreakerLabelFactory() : base()
        {
            OrientationMethod = EOrientationMethod.CenteredRightInTextOrientation;
        }

        protected double BreakerLength { get { return EditorState.BreakerLength; } }

        protected double BreakerHeightInches { get { return EditorState.GetBreakerLength(MeasureUnits.Inches); } }

        protected Rhino.Common.Misc.BreakerList BreakerList { get { return EditorState.CreateTemporaryBreakerList(); } }

        /// <summary>
        /// Sums poles rather than counting entries, so a two-pole breaker counts twice; each read
        /// builds a fresh temporary list through BreakerList.
        /// </summary>
        protected double BreakerNumber { get { return (from breaker in BreakerList select breaker.NumberOfPoles).Sum();  } }

        /// <summary>
        /// With breaker length L and breakers of 1, 2 and 1 poles, this gives 4L; BreakerGap is
        /// zero, so the gap term adds nothing.
        /// </summary>
        protected override double LabelLength { get { return BreakerLength * BreakerNumber + BreakerGap * (BreakerNumber - 1); } }

        protected override double FontSize { get { return EditorState.FontSize; } }

        protected override FontInfo.Style FontStyle { get { return EditorState.FontStyle; } }

        int SeparatorCount { get; set; }

        /// <summary>
        /// Adds nothing when separators are turned off; otherwise adds a one-point-high line at y,
        /// one point narrower than the printable width, named from the running counter so each name
        /// is distinct.
        /// </summary>
        void AddSeparator(double y, double topMargin, double printableWidth)
        {
            if (this.EditorState.Separators)
            {
                var separator = new ShapeObject($"Line_{this.SeparatorCount}", Colors.Transparent, this.ForegroundColor, ShapeType.Line);
                var bounds = new Rect(topMargin, y, (printableWidth - Utils.PointsToDip(1)), Utils.PointsToDip(1));
                var info = new DieCutLabel.ObjectInfo(separator, bounds);
                this.LabelObjects.Add(info);
                this.SeparatorCount++;
            }
        }

        protected override void AddDefaultObjects(Label label)
        {
            // Resetting the counter makes separator names start again at Line_0 on every rebuild.
            this.SeparatorCount = 0;
            this.LabelObjects = ((DieCutLabel)label).ObjectInfos;
            label.FireAllChangeEvents = false;
            this.LabelObjects.Clear();

            double runningY = 0;
            double topMargin = this.TopMargin;
            double printableWidth = this.PrintableWidth;

            // Read once because the property builds a new temporary list on every access; the
            // count checks further down still read it again.
            var list = BreakerList;
            double breakerHeightDips = LengthConverters.ToDIPS(BreakerHeightInches);

            for (int i = 0; i < list.Count; i++)
            {
                var breaker = list[i];
                // For example, 96 DIPs per pole and a two-pole breaker give 192 DIPs.
                double breakerHeight = (breakerHeightDips * breaker.NumberOfPoles) + (BreakerGap * (breaker.NumberOfPoles - 1));
                var styledText = StyledText("");
                var breakerObject = new TextObject($"Breaker_{breaker.BreakerNumber}", styledText);
                breakerObject.IsAutoLayout = true;
                breakerObject.UseFullFontHeight = false;
                breakerObject.VerticalAlignment = EditorState.VerticalAlignment.DLSVerticalAlignment();
                breakerObject.HorizontalAlignment = EditorState.HorizontalAlignment.DLSHorizontalAlignment();
                breakerObject.FitMode = EditorState.FontAutoSize
                    ? TextFitMode.ShrinkToFit
                    : TextFitMode.AlwaysFit;
                breakerObject.FontStyle = EditorState.FontStyle;
                breakerObject.FontSizeInPoints = EditorState.FontSize;
                breakerObject.FontName = Rhino.Common.RhinoFonts.LabelFontName;
                breakerObject.Rotation = TextEditorHelper.getWidgetfromAngle(base.EditorState.TextRotation);
                breakerObject.Verticalized = base.EditorState.TextVertical;
                breakerObject.ForegroundColor = CurrentSKU.Colors.ForegroundColor;
                var color = CurrentSKU.Colors.BackgroundColor;
                breakerObject.IsOutlined = EditorState.OutlineObject;
                // Zero alpha makes the background transparent while keeping the SKU colour's RGB
                // values.
                color.A = 0;
                breakerObject.BackgroundColor = color;
                // The text starts one point below the breaker's top edge. Non-last breakers shrink
                // by one point and the last by two, which leaves room for the closing separator
                // drawn one point above the bottom.
                double heightOffset = i < list.Count - 1 ? Utils.PointsToDip(1) : Utils.PointsToDip(2);
                var bounds = new Rect(topMargin, runningY + Utils.PointsToDip(1), printableWidth, breakerHeight - heightOffset);
                var info = new DieCutLabel.ObjectInfo(breakerObject, bounds);
                // The separator at each breaker's top edge goes into the list before that
                // breaker's text object.
                AddSeparator(runningY, topMargin, printableWidth);
                runningY += breakerHeight;
                // With separators off, events are turned back on before the last text object is
                // added, so adding it fires the update.
                if (!EditorState.Separators && this.BreakerList.Count == i + 1)
                {
                    label.FireAllChangeEvents = true; // trigger the final update event only for the last object
                }
                this.LabelObjects.Add(info);
                if (this.BreakerList.Count == i + 1)
                {
                    // With separators on, this is the point where events come back on, so adding
                    // the closing separator fires the update.
                    label.FireAllChangeEvents = true;  // trigger the final update event only for the last object
                    AddSeparator(runningY - Utils.PointsToDip(1), topMargin, printableWidth);
                }
                // Runs on every iteration, but it always assigns the same value.
                label.IsOutlined = EditorState.OutlineLabel;
            }
        }
    }
}
