/*
 * Builds the ASME02 pipe-marker layout: a text cell always flanked by two arrow cells, where the
 * flow direction only decides how each arrow is turned. Like ASME01, UpdateLabel clears and
 * rebuilds the label's root cell on each call and takes arrow lookup and colouring from
 * ANSIConfiguration.
 */
using DYMO.Common;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.DLS.Runtime;
using DYMO.DLS.Runtime.CellLayoutManager;

namespace DYMO.Rhino.PipeMarking.Configurations
{
    [DYMOExportAttribute(typeof(IPipeMarkingConfiguration))]
    public class ASME02Configuration : ANSIConfiguration
    {
        public override EPipeConfiguration Type { get { return EPipeConfiguration.ASME02; } }

        public override string ImageSource
        {
            get { return @"pack://application:,,,/DYMO.Rhino.PipeMarking;component/Resources/Images/LabelPropertyImages/ASME02_Right.png"; }
        }

        public override void UpdateLabel(ContinuousLabel label, TextObject textObj, EFlowDirection flowDirection, double pipeDiameter, IConsumable currentSku)
        {
            // Without an IDZ consumable there is no continuous paper info to size the arrows, so
            // the label is left as it was.
            if (!(currentSku is IDZConsumable idzConsumable))
                return;

            label.PaperOrientation = PaperOrientation;

            Cell textCell = new Cell(Orientation.Vertical, LengthMode.MaximumFromSiblings, 1, textObj);

            // Cell for Left Arrow
            double labelTapePixels = ((ContinuousPaperInfo)idzConsumable.InternalPaperInfo).PrintableWidth;
            // Rotations by direction: Right gives 0 on both sides, Left gives 180 on both sides,
            // and Both gives 180 on the left and 0 on the right, the same pair ASME01 draws for
            // Both.
            WidgetRotation rotationLeft = flowDirection == EFlowDirection.Right ? WidgetRotation.Rotate0 : WidgetRotation.Rotate180; // right: 0, left: 180
            ImageObject imageObjectLeft = new ImageObject("aasd", GetArrow(PaperOrientation.Landscape, idzConsumable.LabelWidth));
            imageObjectLeft.Rotation = rotationLeft;
            SetImageColors(imageObjectLeft, idzConsumable);
            // The fixed length is 1.5 times the printable width, matching ASME01.
            Cell cellImageLeft = new Cell(Orientation.Vertical, LengthMode.Fixed, labelTapePixels * 1.5, imageObjectLeft);

            // Cell for Right Arrow
            WidgetRotation rotationRight = flowDirection == EFlowDirection.Left ? WidgetRotation.Rotate180 : WidgetRotation.Rotate0; // right: 0, left: 180
            ImageObject imageObjectRight = new ImageObject("aasd", GetArrow(PaperOrientation.Landscape, idzConsumable.LabelWidth));
            imageObjectRight.Rotation = rotationRight;
            SetImageColors(imageObjectRight, idzConsumable);

            Cell cellImageRight = new Cell(Orientation.Vertical, LengthMode.Fixed, labelTapePixels * 1.5, imageObjectRight);


            label.RootCell.LengthMode = LengthMode.Dynamic;
            label.RootCell.SubcellsOrientation = Orientation.Vertical;
            // Clearing first keeps repeated calls from stacking old cells.
            label.RootCell.Subcells.Clear();

            // Unlike ASME01, both arrow cells are added whatever the direction.
            label.RootCell.Subcells.Add(cellImageLeft);
            label.RootCell.Subcells.Add(textCell);
            label.RootCell.Subcells.Add(cellImageRight);
        }
    }
}
