/*
 * Builds the patch-panel label layout. AddDefaultObjects clears the label's objects and walks the
 * ports left to right, placing one auto-layout text box per port, one pitch wide. It adds an
 * optional one-point separator line at each port's start and after each full group, plus a
 * transparent zero-height LabelGapLine marker after each full group. Positions advance by the
 * pitch and, before each new group, by the group gap; both are read in inches from the editor
 * state and converted to device-independent pixels. LabelLength gives the total length in twips
 * from the same values, and PatchPanelLabelSplitter later finds the markers by name to cut the
 * label per group.
 */
using System.Windows;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.Labels;

namespace DYMO.Rhino.PatchPanel
{
    public class PatchPanelLabelFactory : AutoLayoutLabelFactory<PatchPanelEditorState>
    {
        /// <summary>
        /// Inch views of the twips values, so AddDefaultObjects can pass them through ToDIPS with
        /// MeasureUnits.Inch.
        /// </summary>
        protected double C2CInches { get { return EditorState.GetCenterToCenterDistance(MeasureUnits.Inch); } }
        protected double GGInches { get { return EditorState.GetGroupGap(MeasureUnits.Inch); } }
        protected double CenterToCenterDistance { get { return EditorState.CenterToCenterDistance; } }
        protected double GroupGap { get { return EditorState.GroupGap; } }
        protected int NumberOfPorts { get { return EditorState.NumberOfPorts; } }
        protected int NumberOfGroups { get { return EditorState.NumberOfGroups; } }
        protected int NumberOfPortsPerGroup { get { return EditorState.NumberOfPortsPerGroup; } }

        /// <summary>
        /// Does nothing when separators are off. Each line is one point wide and one point shorter
        /// than the printable height. Its name is numbered from SeparatorCount, which only ever
        /// increments, so names stay distinct across calls.
        /// </summary>
        private void AddSeparator(double x, double topMargin, double printableHeight)
        {
            if (EditorState.Separators)
            {
                ShapeObject separator = new ShapeObject("Line_" + SeparatorCount, ForegroundColor, ForegroundColor, ShapeType.Line);
                Rect bounds = new Rect(x, topMargin, Utils.PointsToDip(1), printableHeight - Utils.PointsToDip(1));
                DieCutLabel.ObjectInfo separatorInfo = new DieCutLabel.ObjectInfo(separator, bounds);

                LabelObjects.Add(separatorInfo);

                SeparatorCount++;
            }
        }

        /// <summary>
        /// Adds a transparent line of zero height named LabelGapLine at x; PatchPanelLabelSplitter
        /// matches this name prefix to find where each group ends.
        /// </summary>
        private void AddHiddenDelimiter(double x, double topMargin)
        {
            // create the hidden item
            ShapeObject hiddenframe = new ShapeObject("LabelGapLine", System.Windows.Media.Colors.Transparent, System.Windows.Media.Colors.Transparent, ShapeType.Line);
            Rect bounds = new Rect(x, topMargin, 1, 0);
            DieCutLabel.ObjectInfo hiddenInfo = new DieCutLabel.ObjectInfo(hiddenframe, bounds);

            // add it to the label
            LabelObjects.Add(hiddenInfo);
        }

        /// <summary>
        /// Text starts empty. Each box is named Port_ plus its one-based number and takes font,
        /// alignment, rotation, vertical text and outline settings from the editor state; font
        /// auto-size switches the fit mode to AutoLayout.
        /// </summary>
        private TextObject CreatePortObject(int port)
        {
            StyledText text = StyledText("");

            TextObject to = new TextObject(string.Format("Port_{0}", port), text);
            to.IsAutoLayout = true;
            to.UseFullFontHeight = false;
            to.VerticalAlignment = EditorState.VerticalAlignment.DLSVerticalAlignment();
            to.HorizontalAlignment = EditorState.HorizontalAlignment.DLSHorizontalAlignment();
            to.FitMode = EditorState.FontAutoSize ? TextFitMode.AutoLayout : TextFitMode.None;
            to.FontStyle = EditorState.FontStyle;
            to.FontSizeInPoints = EditorState.FontSize;
            to.FontName = RhinoFonts.LabelFontName;
            to.Rotation = WPFCommon.HelperClasses.TextEditorHelper.getWidgetfromAngle(this.EditorState.TextRotation);
            to.Verticalized = EditorState.TextVertical;
            to.IsOutlined = EditorState.OutlineObject;
            to.ForegroundColor = CurrentSKU.Colors.ForegroundColor;
            // Keeps the consumable's background colour but sets its alpha to zero before assigning
            // it to the text object.
            var bgcolor = CurrentSKU.Colors.BackgroundColor;
            bgcolor.A = 0;
            to.BackgroundColor = bgcolor;
            return to;

        }

        protected override double FontSize
        {
            get { return EditorState.FontSize; }
        }

        protected override DLS.Runtime.FontInfo.Style FontStyle
        {
            get { return EditorState.FontStyle; }
        }

        /// <summary>
        /// Total length in twips is every port's pitch plus one gap between each pair of groups.
        /// For example, 24 ports at 877.5 in 4 groups with a 720 gap give 21060 + 2160 = 23220.
        /// </summary>
        protected override double LabelLength
        {
            get { return (CenterToCenterDistance * NumberOfPorts) + ((NumberOfGroups - 1) * GroupGap); }
        }

        protected override void AddDefaultObjects(Label label)
        {
            // get a reference to the collection of label objects
            LabelObjects = ((DieCutLabel)label).ObjectInfos;

            // clear out any objects the label may already contain
            LabelObjects.Clear();

            // PrintableWidth is used as the height of every separator and text box placed below.
            double xPos = PrintableArea.X;
            double yPos = PrintableArea.Y;
            double printableHeight = PrintableWidth;

            // Ports are numbered from 1, so (port - 1) % NumberOfPortsPerGroup == 0 marks the
            // first port of each group after the first. With 6 per group, ports 7, 13 and 19 get
            // the gap added before them.
            for (int port = 1; port < NumberOfPorts + 1; port++)
            {
                if (port > 1 && ((port - 1) % NumberOfPortsPerGroup) == 0)
                {
                    xPos += LengthConverters.ToDIPS(GGInches, MeasureUnits.Inch);
                }

                AddSeparator(xPos, yPos, printableHeight);

                TextObject to = CreatePortObject(port);

                // The box starts one point right of the separator and is one point narrower than
                // the pitch, so it does not overlap the line.
                Rect rect = new Rect(xPos + Utils.PointsToDip(1), yPos, LengthConverters.ToDIPS(C2CInches, MeasureUnits.Inch) - Utils.PointsToDip(1), printableHeight);

                DieCutLabel.ObjectInfo textInfo = new DieCutLabel.ObjectInfo(to, rect);

                LabelObjects.Add(textInfo);

                xPos = xPos + LengthConverters.ToDIPS(C2CInches, MeasureUnits.Inch);

                // add an extra separator if this is the last port in the group (port 6, 12, 18, etc)
                if (port % NumberOfPortsPerGroup == 0)
                {
                    // The closing separator sits one point left of where the next port would
                    // start, and the gap marker sits one point right of it.
                    AddSeparator(xPos - Utils.PointsToDip(1), yPos, printableHeight);
                    // add a hidden line that can be use to measure the gap for data entry validation
                    AddHiddenDelimiter(xPos + Utils.PointsToDip(1), yPos);
                }

            }

            label.IsOutlined = EditorState.OutlineLabel;
        }

        private int SeparatorCount { get; set; } = 1;
    }
}
