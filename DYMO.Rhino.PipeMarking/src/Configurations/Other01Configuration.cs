/*
 * Builds the Other01 pipe label: the text sits between a line above and a line below, with a
 * rectangle cap at each end, and outlined arrows are placed by flow direction. UpdateLabel returns
 * without changes unless the cartridge is an IDZConsumable. Otherwise it sets the paper
 * orientation, derives one stroke width from the cassette width, builds new cells, then replaces
 * the root cell's children. Arrow images and their colours come from the AdditionalConfiguration
 * helpers GetOutlineArrow and SetImageColors.
 */
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.DLS.Runtime;
using DYMO.DLS.Runtime.CellLayoutManager;
using DYMO.Common;
using System.Windows.Media;

namespace DYMO.Rhino.PipeMarking.Configurations
{
   [DYMOExport(typeof(IPipeMarkingConfiguration), false)]
   public class Other01Configuration : AdditionalConfiguration
   {
        public override EPipeConfiguration Type
         {
            get
            {
                return EPipeConfiguration.Other01;
            }
         }

      public override string ImageSource
      {
         get
         {
            return "pack://application:,,,/DYMO.Rhino.PipeMarking;component/Resources/Images/LabelPropertyImages/Other01_Right.png";
         }
      }

      public override void UpdateLabel(ContinuousLabel label, TextObject textObj, EFlowDirection flowDirection, double pipeDiameter, IConsumable currentSku)
      {
         IDZConsumable dzCons = currentSku as IDZConsumable;
         if (dzCons == null)
            return;

            label.PaperOrientation = PaperOrientation;
         
         // The stroke is 2.5% of the cassette width, converted from twips to inches and then
         // scaled by 72 per inch. For example, a one-inch cassette (1440 twips) gives 1 × 0.025 ×
         // 72 = 1.8.
         double lineWidth = LengthConverters.FromTWIPS(dzCons.CassetteWidth, MeasureUnits.Inches) * 0.025 * 72;
            
         // The end cap's cell length equals the stroke width, so the rectangle is as thick as the
         // lines. It is drawn in the cartridge's foreground colour over a transparent fill.
         Cell topEndB = new Cell(Orientation.Horizontal, LengthMode.Fixed, lineWidth, new ShapeObject("shape0", Colors.Transparent, dzCons.Colors.ForegroundColor, ShapeType.Retangle) { LineWidth = lineWidth, LineAlignment = ImageAlignment.TopLeft });
         // The column takes the length left over by the fixed caps and the auto-sized arrows.
         Cell column = new Cell(Orientation.Vertical, LengthMode.Proportional, 1.0, null);

         // Inside the vertical column, the fixed top and bottom cells are each one stroke high,
         // and the text cell between them takes the remaining height.
         Cell columnTop = new Cell(Orientation.Vertical, LengthMode.Fixed, lineWidth, new ShapeObject("shape1", Colors.Transparent, dzCons.Colors.ForegroundColor, ShapeType.Line) { LineWidth = lineWidth, LineAlignment = ImageAlignment.TopLeft });
         column.Subcells.Add(columnTop);

         Cell columnText = new Cell(Orientation.Vertical, LengthMode.Proportional, 1.0, textObj);
         column.Subcells.Add(columnText);

         Cell columnBottom = new Cell(Orientation.Vertical, LengthMode.Fixed, lineWidth, new ShapeObject("shape1", Colors.Transparent, dzCons.Colors.ForegroundColor, ShapeType.Line) { LineWidth = lineWidth, LineAlignment = ImageAlignment.BottomRight });
         column.Subcells.Add(columnBottom);

         // This is the same rectangle as the opening cap, aligned bottom-right so that it closes
         // the far end.
         Cell bottomEndB = new Cell(Orientation.Horizontal, LengthMode.Fixed, lineWidth, new ShapeObject("shape0", Colors.Transparent, dzCons.Colors.ForegroundColor, ShapeType.Retangle) { LineWidth = lineWidth, LineAlignment = ImageAlignment.BottomRight });

         ImageObject imageL = new ImageObject("flow", GetOutlineArrow(dzCons.LabelWidth));
         // The left arrow is the same outline arrow as the right one, turned 180 degrees to point
         // the other way.
         imageL.Rotation = WidgetRotation.Rotate180;

         SetImageColors(imageL, dzCons);

         // AutoLength with a zero length lets the cell take its size from the arrow image.
         Cell flowL = new Cell(Orientation.Horizontal, LengthMode.AutoLength, 0.0, imageL);



         ImageObject imageR = new ImageObject("flow", GetOutlineArrow(dzCons.LabelWidth));
         imageR.Rotation = WidgetRotation.Rotate0;

         SetImageColors(imageR, dzCons);

         Cell flowR = new Cell(Orientation.Horizontal, LengthMode.AutoLength, 0.0, imageR);



         label.RootCell.LengthMode = LengthMode.AutoLength;
         label.RootCell.SubcellsOrientation = Orientation.Horizontal;
         // The children are cleared before the new cells are added, so calling this again does not
         // stack a second layout onto the label.
         label.RootCell.Subcells.Clear();

         switch (flowDirection)
         {
            case EFlowDirection.Right:
               label.RootCell.Subcells.Add(topEndB);
               label.RootCell.Subcells.Add(column);
               label.RootCell.Subcells.Add(bottomEndB);
               label.RootCell.Subcells.Add(flowR);
               break;

            case EFlowDirection.Left:
               label.RootCell.Subcells.Add(flowL);
               label.RootCell.Subcells.Add(topEndB);
               label.RootCell.Subcells.Add(column);
               label.RootCell.Subcells.Add(bottomEndB);
               break;

            // Any value other than Left or Right falls through to Both and gets an arrow at each
            // end.
            default:
            case EFlowDirection.Both:
               label.RootCell.Subcells.Add(flowL);
               label.RootCell.Subcells.Add(topEndB);
               label.RootCell.Subcells.Add(column);
               label.RootCell.Subcells.Add(bottomEndB);
               label.RootCell.Subcells.Add(flowR);
               break;

         }
            
      }

      /// <summary>
      /// This maps the tape width to a stroke in points, then converts the points to 96-per-inch
      /// units. For example, TwentyFour gives 2 × 96 / 72 ≈ 2.67. Widths at or below Twelve in enum
      /// order give 1, and widths not listed give 0.
      /// </summary>
      private double GetLineWidth(ELabelWidth labelWidth)
      {
         double lineWidth = 0;
         if (labelWidth <= ELabelWidth.Twelve)
         {
            lineWidth = 1;
         }
         
         else if (labelWidth == ELabelWidth.PL12)
         {
            lineWidth = 1.5;
         }
         else if (labelWidth == ELabelWidth.TwentyFour)
         {
            lineWidth = 2;
         }
         else if (labelWidth == ELabelWidth.ThirtyTwo)
         {
            lineWidth = 3;
         }
         else if (labelWidth == ELabelWidth.Forty)
         {
            lineWidth = 4;
         }

         return lineWidth * 96.0 / 72.0;
      }
   }
}
