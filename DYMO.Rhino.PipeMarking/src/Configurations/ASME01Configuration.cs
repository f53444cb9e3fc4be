/*
 * Builds the ASME01 pipe-marker layout on a continuous label: one text cell, with arrow cells only
 * on the sides the flow direction asks for. The class is exported as an IPipeMarkingConfiguration
 * and takes paper orientation, arrow lookup and arrow colouring from ANSIConfiguration.
 * UpdateLabel rebuilds the label's root cell from scratch on every call, so the result depends
 * only on the arguments, not on the previous layout.
 */
using DYMO.Common;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.DLS.Runtime;
using DYMO.DLS.Runtime.CellLayoutManager;

namespace DYMO.Rhino.PipeMarking.Configurations
{
    [DYMOExportAttribute(typeof(IPipeMarkingConfiguration))]
    public class ASME01Configuration : ANSIConfiguration
    {
        public override EPipeConfiguration Type { get { return EPipeConfiguration.ASME01; } }

        public override string ImageSource
        {
            get { return @"pack://application:,,,/DYMO.Rhino.PipeMarking;component/Resources/Images/LabelPropertyImages/ASME01_Right.png"; }
        }

        public override void UpdateLabel(ContinuousLabel label, TextObject textObj, EFlowDirection flowDirection, double pipeDiameter, IConsumable currentSku)
        {
            // Non-IDZ consumables leave the label untouched, since the printable width and label
            // width used below come from the IDZ paper info.
            if (!(currentSku is IDZConsumable idzConsumable))
                return;

            label.PaperOrientation = PaperOrientation;

            Cell textCell = new Cell(Orientation.Vertical, LengthMode.MaximumFromSiblings, 1, textObj);

            // Cell for Left Arrow
            double labelTapePixels = ((ContinuousPaperInfo)idzConsumable.InternalPaperInfo).PrintableWidth;
            ImageObject imageObjectLeft = new ImageObject("aasd", GetArrow(PaperOrientation.Landscape, idzConsumable.LabelWidth));
            // The left arrow is the same bitmap as the right one, turned 180 degrees.
            imageObjectLeft.Rotation = WidgetRotation.Rotate180;
            SetImageColors(imageObjectLeft, idzConsumable);
            // Arrow cells have a fixed length of 1.5 times the printable tape width; for example,
            // 100 pixels of printable width gives a 150-pixel arrow cell.
            Cell cellImageLeft = new Cell(Orientation.Vertical, LengthMode.Fixed, labelTapePixels * 1.5, imageObjectLeft);

            // Cell for Right Arrow
            ImageObject imageObjectRight = new ImageObject("aasd", GetArrow(PaperOrientation.Landscape, idzConsumable.LabelWidth));
            imageObjectRight.Rotation = WidgetRotation.Rotate0;
            SetImageColors(imageObjectRight, idzConsumable);

            Cell cellImageRight = new Cell(Orientation.Vertical, LengthMode.Fixed, labelTapePixels * 1.5, imageObjectRight);


            label.RootCell.LengthMode = LengthMode.Dynamic;
            label.RootCell.SubcellsOrientation = Orientation.Vertical;
            // Clearing first makes repeated calls replace the previous layout instead of appending
            // to it.
            label.RootCell.Subcells.Clear();

            // Left gets an arrow for Left or Both, and Right gets one for Right or Both; any other
            // direction value leaves the text cell alone on the label.
            if (flowDirection == EFlowDirection.Left || flowDirection == EFlowDirection.Both)
            {
                label.RootCell.Subcells.Add(cellImageLeft);
            }

            label.RootCell.Subcells.Add(textCell);

            if (flowDirection == EFlowDirection.Right || flowDirection == EFlowDirection.Both)
            {
                label.RootCell.Subcells.Add(cellImageRight);
            }
        }
    }
}
