/*
 * Defines the contract for a pipe-marking layout: display metadata (image, name, type, paper
 * orientation, flags), a routine that rebuilds a continuous label's cells for a flow direction,
 * pipe diameter and cartridge, and helpers for minimum length and recommended tape and font sizes.
 */
using System;
using System.Collections.Generic;
using DYMO.DLS.Runtime;
using DYMO.Common;

namespace DYMO.Rhino.PipeMarking.Configurations
{
   public interface IPipeMarkingConfiguration
   {
      string ImageSource { get; }
      string Name { get; }
      bool IsMultiLabel { get; }
      bool HasText { get; }
      bool RequiresUpdateOnDiameter { get; }
      EPipeConfiguration Type { get; }
      PaperOrientation PaperOrientation { get; }
      List<Label> AllLabelsInOrder(Label label);

      /// <summary>
      /// The shown implementations change nothing when the cartridge is not an IDZConsumable;
      /// otherwise they clear and refill the label's root cell.
      /// </summary>
      void UpdateLabel(ContinuousLabel label, TextObject textObject, EFlowDirection flowDirection, double pipeDiameter, IConsumable currentSku);

      double GetMinLength(ELabelWidth width, double pipeDiameter);

      string GetRecommendedTapeSize(double pipeDiameter, DYMO.Common.ELabelWidth labelWidth, DYMO.Common.MeasureUnits units);
      string GetRecommendedFontSize(double pipeDiameter, DYMO.Common.ELabelWidth labelWidth, DYMO.Common.MeasureUnits units, double fontSize);
   }
}
