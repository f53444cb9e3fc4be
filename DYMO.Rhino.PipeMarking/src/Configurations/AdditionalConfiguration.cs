/*
 * Sizing rules for the additional pipe-marking configurations. They use millimetre tiers
 * throughout: diameters arrive in twips, and minimum lengths are returned in twips. The tape and
 * font recommendations take the first matching tier and return localized text, or null when no
 * change is advised. The structure matches the ANSI rules, but the tiers differ, lower bounds are
 * strict, and the font size is converted to millimetres before comparison.
 */
namespace DYMO.Rhino.PipeMarking.Configurations
{
	using System;
	using DYMO.Rhino.PipeMarking.Resources.LocalizationResources;
	using DYMO.Common;
	using DYMO.DLS.Runtime;

	public abstract class AdditionalConfiguration : BasePipeMarkingConfiguration
	{
		/// <summary>
		/// Lower bounds are strict here, so a pipe of exactly 30 mm moves to the 350 mm tier. The
		/// result is the larger of the tier value and 75 mm, written as 25.0*3.0.
		/// </summary>
		public override double GetMinLength(ELabelWidth labelWidth, double pipeDiameter)
		{
			double minLabelSize = 0.0;
			if (pipeDiameter < LengthConverters.ToTWIPS(30.00, MeasureUnits.Metric))
			{
				minLabelSize = LengthConverters.ToTWIPS(230.0, MeasureUnits.Metric);
			}
			else if (pipeDiameter < LengthConverters.ToTWIPS(100.00, MeasureUnits.Metric))
			{
				minLabelSize = LengthConverters.ToTWIPS(350.0, MeasureUnits.Metric);
			}
			else if (pipeDiameter < LengthConverters.ToTWIPS(250.00, MeasureUnits.Metric))
			{
				minLabelSize = LengthConverters.ToTWIPS(680.0, MeasureUnits.Metric);
			}
			else
			{
				minLabelSize = LengthConverters.ToTWIPS(820.0, MeasureUnits.Metric);
			}
			
			return Math.Max(LengthConverters.ToTWIPS(25.0*3.0, MeasureUnits.Metric), minLabelSize);
		}

		/// <summary>
		/// Adds a fourth tier for labels up to 53 mm wide. Only the first matching branch counts,
		/// so a 19 mm label on a 200 mm pipe gets the 30 mm advice.
		/// </summary>
		public override string GetRecommendedTapeSize(double pipeDiameter, ELabelWidth labelWidth, MeasureUnits units)
		{
			string size = null;

			double diameterInMetric = LengthConverters.FromTWIPS(pipeDiameter, MeasureUnits.Metric);
			double tapeSize = 0;
			if (labelWidth <= ELabelWidth.Width19mm && diameterInMetric > 30)
			{
				tapeSize = 30;
			}
			else if (labelWidth <= ELabelWidth.Width24mm && diameterInMetric > 50)
			{
				tapeSize = 50;
			}
			else if (labelWidth <= ELabelWidth.Width41mm && diameterInMetric > 80)
			{
				tapeSize = 80;
			}
			else if (labelWidth <= ELabelWidth.Width53mm && diameterInMetric > 160)
			{
				tapeSize = 160;
			}
			if (tapeSize > 0.0)
			{
				size = units == MeasureUnits.Metric ?
					String.Format(PipMarkingLoc.ASMECompliantMetric, ELabelWidthToSizeString(labelWidth, units), tapeSize) :
					String.Format(PipMarkingLoc.ASMECompliantEnglish,
								  ELabelWidthToSizeString(labelWidth, units),
								  new Fraction((tapeSize/25.4), 64));
			}

			return size;
		}

		public override string GetRecommendedFontSize(double pipeDiameter, ELabelWidth labelWidth, MeasureUnits units, double fontSize)
		{
			string size = null;
			double diameterInMetric = LengthConverters.FromTWIPS(pipeDiameter, MeasureUnits.Metric);
			double diameterInEnglish = LengthConverters.FromTWIPS(pipeDiameter, MeasureUnits.English);
			double fontSizeMetric = 0.0;
			// Treats fontSize as 1/96-inch units and converts it to millimetres. For example, 48
			// becomes 12.7 mm, so on a 40 mm pipe (the 50 mm tier) it is below 20, and 56 is
			// recommended.
			double fontSizeLetterMetric = fontSize * 25.4 / 96.0;
			if (diameterInMetric < 30)
			{
				if (fontSizeLetterMetric < 12.5)
				{
					fontSizeMetric = 35;
				}
			}
			else if (diameterInMetric <= 50)
			{
				if (fontSizeLetterMetric < 20)
				{
					fontSizeMetric = 56;
				}
			}
			else if (diameterInMetric <= 80)
			{
				if (fontSizeLetterMetric < 25)
				{
					fontSizeMetric = 70;
				}
			}
			else if (diameterInMetric <= 130)
			{
				if (fontSizeLetterMetric < 40)
				{
					fontSizeMetric = 113;
				}
			}
			else if (diameterInMetric <= 160)
			{
				if (fontSizeLetterMetric < 50)
				{
					fontSizeMetric = 141;
				}
			}
			else if (diameterInMetric <= 240)
			{
				if (fontSizeLetterMetric < 63)
				{
					fontSizeMetric = 178;
				}
			}
			else
			{
				if (fontSizeLetterMetric < 80)
				{
					fontSizeMetric = 226;
				}
			}
			if (fontSizeMetric > 0.0)
			{
				if (units == MeasureUnits.Metric)
				{
					size = String.Format(PipMarkingLoc.ASMEFontMetric,
					                     String.Format(System.Threading.Thread.CurrentThread.CurrentUICulture.NumberFormat, @"{0:0.00}", diameterInMetric),
					                     fontSizeMetric);
				}
				else
				{
					// The English text gets the pipe diameter in inches as a Fraction built with
					// 64, converted to a string before formatting.
					Fraction fontSizeLetterEnglish = new Fraction(diameterInEnglish, 64);

					size = String.Format(PipMarkingLoc.ASMEFontEnglish,
					                     fontSizeLetterEnglish.ToString(), fontSizeMetric);
				}
			}
			return size;
		}
	}
}
