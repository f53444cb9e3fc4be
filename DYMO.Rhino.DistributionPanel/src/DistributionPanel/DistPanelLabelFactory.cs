/*
 * Rebuilds the distribution-panel label's objects. For each connector it adds one text cell, one
 * center-to-center distance wide, and places the cells left to right. When separators are enabled,
 * a thin line is added at every cell boundary, including both outer ends. The label length is the
 * spacing times the connector count. A running counter gives each separator a distinct name.
 */
using System.Windows.Media;
using System;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Labels;
using DYMO.WPFCommon.HelperClasses;

using System.Text;
using System.Windows;
using DYMO.Rhino.Common;

namespace DYMO.Rhino.DistributionPanel
{
    public class DistPanelLabelFactory : AutoLayoutLabelFactory<DistPanelEditorState>
    {
        protected double C2CInches
        {
            get { return EditorState.GetCenterToCenterDistance(MeasureUnits.Inches); }
        }

        protected double CenterToCenterDistance
        {
            get { return EditorState.CenterToCenterDistance; }
        }

        protected int NumberOfConnectors
        {
            get { return EditorState.NumberOfConnectors; }
        }

        public DistPanelLabelFactory()
            : base()
        {
            // Starts at 1, so the first separator is named Line_1.
            SeparatorCount = 1;
        }

        private int SeparatorCount
        {
            get;
            set;
        }

        /// <summary>
        /// Does nothing when separators are off. The counter advances only when a line is added, so
        /// the names stay consecutive. The line is 1 point wide and 1 point shorter than the
        /// printable height.
        /// </summary>
        private void AddSeparator(double x, double topMargin, double printableHeight)
        {
            if (EditorState.Separators)
            {
                String separatorName = String.Format("Line_{0}", this.SeparatorCount);
                ShapeObject shape = new ShapeObject(separatorName, Colors.Transparent, ForegroundColor, ShapeType.Line);
                // Making line smaller to view visually between outline.
                var rect = new Rect(x, topMargin, Utils.PointsToDip(1), printableHeight - Utils.PointsToDip(1));
                DieCutLabel.ObjectInfo objectInfo = new DieCutLabel.ObjectInfo(shape, rect);
                LabelObjects.Add(objectInfo);
                SeparatorCount++;
            }
        }

        /// <summary>
        /// Each connector starts with empty text. The background keeps the SKU's RGB values but
        /// gets alpha 0, so it is transparent.
        /// </summary>
        private TextObject CreatePortObject(int connector)
        {
            StyledText styledText = StyledText("");
            string objectName = String.Format("Connector_{0}", connector);
            TextObject textObject = new TextObject(objectName, styledText);
            textObject.IsAutoLayout = true;
            textObject.UseFullFontHeight = false;
            textObject.VerticalAlignment = EnumExtensionAlignment.DLSVerticalAlignment(EditorState.VerticalAlignment);
            textObject.HorizontalAlignment = EnumExtensionAlignment.DLSHorizontalAlignment(EditorState.HorizontalAlignment);
            // Shrink-to-fit applies only when FontAutoSize is exactly true.
            textObject.FitMode = (EditorState.FontAutoSize == true) ? TextFitMode.ShrinkToFit : TextFitMode.None;
            textObject.FontStyle = EditorState.FontStyle;
            textObject.FontSizeInPoints = EditorState.FontSize;
            textObject.FontName = RhinoFonts.LabelFontName;
            textObject.Rotation = TextEditorHelper.getWidgetfromAngle(EditorState.TextRotation);
            textObject.Verticalized = EditorState.TextVertical;
            textObject.IsOutlined = EditorState.OutlineObject;
            textObject.ForegroundColor = this.CurrentSKU.Colors.ForegroundColor;

            Color color = this.CurrentSKU.Colors.BackgroundColor;
            color.A = 0x00;
            textObject.BackgroundColor = color;
            return textObject;
        }

        #region Properties

        protected override double FontSize
        {
            get { return EditorState.FontSize; }
        }

        protected override FontInfo.Style FontStyle
        {
            get { return EditorState.FontStyle; }
        }

        #endregion

        #region BaseLabelFactory implementation

        protected override double LabelLength
        {
            // In twips: the defaults give 877 × 24 = 21048.
            get { return (CenterToCenterDistance * NumberOfConnectors); }
        }

        protected override void AddDefaultObjects(Label label)
        {
            // The label's object list is cleared and rebuilt from scratch on every call.
            LabelObjects = Cast<DieCutLabel.ObjectInfo, DieCutObjectInfoCollection>.Convert(((DieCutLabel)label).ObjectInfos);

            // Change events are suppressed while the list is being filled. They are turned back on
            // just before the last connector is added and again at the end.
            label.FireAllChangeEvents = false;
            LabelObjects.Clear();

            double x = 0.0;
            double topMargin = TopMargin;
            // The height of every cell and separator comes from PrintableWidth.
            double printableHeight = PrintableWidth;

            // Connectors are numbered from 1 to NumberOfConnectors inclusive. With zero connectors
            // the loop is skipped and only the closing separator remains, at x = -1 point.
            for (int i = 1; i < (NumberOfConnectors + 1); i++)
            {
                AddSeparator(x, topMargin, printableHeight);
                TextObject connectorText = CreatePortObject(i);
                // The cell starts 1 point right of its separator and is 1 point narrower. Example:
                // 877 twips is 877/1440 inch, about 58.5 DIPs at 96 per inch.
                var rect = new Rect(x + Utils.PointsToDip(1), topMargin, LengthConverters.ToDIPS(C2CInches, MeasureUnits.Inches) - Utils.PointsToDip(1), printableHeight);
                DieCutLabel.ObjectInfo objectInfo = new DieCutLabel.ObjectInfo(connectorText, rect);
                if (i == NumberOfConnectors)
                {
                    label.FireAllChangeEvents = true;
                }
                LabelObjects.Add(objectInfo);
                x += LengthConverters.ToDIPS(C2CInches, MeasureUnits.Inches);
            }

            // The closing line is pulled 1 point left of the right edge so it stays on the label.
            // With 24 connectors and separators on, 25 lines are added.
            AddSeparator(x - Utils.PointsToDip(1), topMargin, printableHeight);
            label.IsOutlined = this.EditorState.OutlineLabel;
            label.FireAllChangeEvents = true;
        }
        #endregion
    }
}
