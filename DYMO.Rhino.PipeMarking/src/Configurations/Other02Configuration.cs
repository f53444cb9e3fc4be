/*
 * Builds the Other02 pipe label: text between a top line and a bottom line, a single rectangle
 * cap, and outlined arrows placed by flow direction. It shares Other01's stroke calculation,
 * column structure and arrow cells, but it has no second cap. UpdateLabel returns without changes
 * unless the cartridge is an IDZConsumable, and it replaces the root cell's children on every
 * call.
 */
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.DLS.Runtime;
using DYMO.DLS.Runtime.CellLayoutManager;
using DYMO.Common;
using System.Windows.Media;

namespace DYMO.Rhino.PipeMarking.Configurations
{
   [DYMOExport(typeof(IPipeMarkingConfiguration), false)]
   public class Other02Configuration : AdditionalConfiguration
   {
      public override EPipeConfiguration Type
      {
         get
         {
            return EPipeConfiguration.Other02;
         }
      }

      public override string ImageSource
      {
         get
         {
            return "pack://application:,,,/DYMO.Rhino.PipeMarking;component/Resources/Images/LabelPropertyImages/Other02_Right.png";
         }
      }

      public override void UpdateLabel(ContinuousLabel label, TextObject textObj, EFlowDirection flowDirection, double pipeDiameter, IConsumable currentSku)
      {
         IDZConsumable dzCons = currentSku as IDZConsumable;
         if (dzCons == null)
            return;

         label.PaperOrientation = PaperOrientation;

         // The stroke is 2.5% of the cassette width in inches, times 72. For example, a 1440-twip
         // cassette gives 1.8.
         double lineWidth = LengthConverters.FromTWIPS(dzCons.CassetteWidth, MeasureUnits.Inches) * 0.025 * 72;

         // Only one cap is built. It sits on the side opposite the arrow and is left out when
         // arrows are on both ends.
         Cell topEndB = new Cell(Orientation.Horizontal, LengthMode.Fixed, lineWidth, new ShapeObject("shape0", Colors.Transparent, dzCons.Colors.ForegroundColor, ShapeType.Retangle) { LineWidth = lineWidth, LineAlignment = ImageAlignment.TopLeft });
         // The column takes the length left after the cap and the arrow cells.
         Cell column = new Cell(Orientation.Vertical, LengthMode.Proportional, 1.0, null);

         Cell columnTop = new Cell(Orientation.Vertical, LengthMode.Fixed, lineWidth, new ShapeObject("shape1", Colors.Transparent, dzCons.Colors.ForegroundColor, ShapeType.Line) { LineWidth = lineWidth, LineAlignment = ImageAlignment.TopLeft });
         column.Subcells.Add(columnTop);

         // The text fills the height between the fixed top and bottom line cells.
         Cell columnText = new Cell(Orientation.Vertical, LengthMode.Proportional, 1.0, textObj);
         column.Subcells.Add(columnText);

         Cell columnBottom = new Cell(Orientation.Vertical, LengthMode.Fixed, lineWidth, new ShapeObject("shape1", Colors.Transparent, dzCons.Colors.ForegroundColor, ShapeType.Line) { LineWidth = lineWidth, LineAlignment = ImageAlignment.BottomRight });
         column.Subcells.Add(columnBottom);

         ImageObject imageL = new ImageObject("flow", GetOutlineArrow(dzCons.LabelWidth));
         // The left arrow reuses the outline arrow, rotated 180 degrees.
         imageL.Rotation = WidgetRotation.Rotate180;

         SetImageColors(imageL, dzCons);

         // This cell is sized by its arrow image.
         Cell flowL = new Cell(Orientation.Horizontal, LengthMode.AutoLength, 0.0, imageL);



         ImageObject imageR = new ImageObject("flow", GetOutlineArrow(dzCons.LabelWidth));
         imageR.Rotation = WidgetRotation.Rotate0;

         SetImageColors(imageR, dzCons);

         Cell flowR = new Cell(Orientation.Horizontal, LengthMode.AutoLength, 0.0, imageR);



         label.RootCell.LengthMode = LengthMode.AutoLength;
         label.RootCell.SubcellsOrientation = Orientation.Horizontal;
         // Clearing the children first keeps repeated updates from appending duplicate cells.
         label.RootCell.Subcells.Clear();

        
         // For Right flow, the order is cap, text column, then arrow.
         if (flowDirection == EFlowDirection.Right)
         {
            label.RootCell.Subcells.Add(topEndB);
            label.RootCell.Subcells.Add(column);
            label.RootCell.Subcells.Add(flowR);
         }
         else if (flowDirection == EFlowDirection.Left)
         {
            // For Left flow, the order is reversed so the cap stays at the end away from the
            // arrow.
            label.RootCell.Subcells.Add(flowL);
            label.RootCell.Subcells.Add(column);
            label.RootCell.Subcells.Add(topEndB);
         }
         else
         {
            // Both, and any value other than Left or Right, puts an arrow on each side and leaves
            // out the cap.
            label.RootCell.Subcells.Add(flowL);
            label.RootCell.Subcells.Add(column);
            label.RootCell.Subcells.Add(flowR);
         }

         
      }
   }
}
