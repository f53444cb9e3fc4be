/*
 * Sizing rules for ANSI-style pipe labels. Pipe diameters arrive in twips, are converted or
 * compared against millimetre thresholds, and each method takes the first tier that matches.
 * GetMinLength returns a minimum label length in twips. The two recommendation methods return a
 * localized advice string, or null when the current tape or font needs no change. Subclasses
 * inherit these rules and may override them, as ASME04Configuration does with GetMinLength.
 */
namespace DYMO.Rhino.PipeMarking.Configurations
{
	using System;
	using DYMO.Rhino.PipeMarking.Resources.LocalizationResources;
	using DYMO.Common;
	using DYMO.DLS.Runtime;

	public abstract class ANSIConfiguration : BasePipeMarkingConfiguration
	{
		/// <summary>
		/// Picks a length from the diameter tier, then raises it to a floor of 8 in for labels up
		/// to 24 mm wide and 12 in for wider ones. For example, a 100 mm pipe falls in the second
		/// tier (12 in), and a 12 mm label's floor is 8 in, so the result is 12 in in twips.
		/// </summary>
		public override double GetMinLength(ELabelWidth labelWidth, double pipeDiameter)
		{
			double minLabelSize = 0.0;
			if (pipeDiameter <= LengthConverters.ToTWIPS(51.0, MeasureUnits.Metric))
			{
				minLabelSize = LengthConverters.ToTWIPS(8.0, MeasureUnits.English);
			}
			else if (pipeDiameter <= LengthConverters.ToTWIPS(150.0, MeasureUnits.Metric))
			{
				minLabelSize = LengthConverters.ToTWIPS(12.0, MeasureUnits.English);
			}
			else if (pipeDiameter <= LengthConverters.ToTWIPS(250.0, MeasureUnits.Metric))
			{
				minLabelSize = LengthConverters.ToTWIPS(24, MeasureUnits.English);
			}
			else
			{
				minLabelSize = LengthConverters.ToTWIPS(32.0, MeasureUnits.English);
			}
			// The width test compares the enum's underlying values, so any width whose value is no
			// greater than Width24mm's gets the 8 in floor.
			return Math.Max(labelWidth <= ELabelWidth.Width24mm ? LengthConverters.ToTWIPS(8, MeasureUnits.English) 
															   : LengthConverters.ToTWIPS(12, MeasureUnits.English), minLabelSize);
		}

		/// <summary>
		/// Only the first branch that matches counts. A 12 mm label on a 200 mm pipe passes the
		/// first test (width at most 19 mm, diameter over 32 mm), so the advice names 32 mm rather
		/// than 51 or 150. Widths above 41 mm never produce advice.
		/// </summary>
		public override string GetRecommendedTapeSize(double pipeDiameter, ELabelWidth labelWidth, MeasureUnits units)
		{
			string size = null;

			double diameterInMetric = LengthConverters.FromTWIPS(pipeDiameter, MeasureUnits.Metric);
			double tapeSize = 0;

			if (labelWidth <= ELabelWidth.Width19mm && diameterInMetric > 32)
			{
				tapeSize = 32;
			}
			else if (labelWidth <= ELabelWidth.Width24mm && diameterInMetric > 51)
			{
				tapeSize = 51;
			}
			else if (labelWidth <= ELabelWidth.Width41mm && diameterInMetric > 150)
			{
				tapeSize = 150;
			}
			if (tapeSize > 0.0)
			{
				size = units == MeasureUnits.Metric ?
					String.Format(PipMarkingLoc.ASMECompliantMetric, ELabelWidthToSizeString(labelWidth, units), tapeSize) :
					String.Format(PipMarkingLoc.ASMECompliantEnglish,
								  ELabelWidthToSizeString(labelWidth, units),
								  new Fraction((tapeSize / 25.4), 64));
			}

			return size;
		}

		/// <summary>
		/// Returns null for pipes under 19 mm, or when fontSize already reaches the tier's limit.
		/// For example, on a 40 mm pipe with fontSize 60, the 51 mm tier applies; 60 is below 72,
		/// so 54 is recommended.
		/// </summary>
		public override string GetRecommendedFontSize(double pipeDiameter, ELabelWidth labelWidth, MeasureUnits units, double fontSize)
		{
			string size = null;
			double diameterInMetric = LengthConverters.FromTWIPS(pipeDiameter, MeasureUnits.Metric);
			double diameterInEnglish = LengthConverters.FromTWIPS(pipeDiameter, MeasureUnits.English);
			double fontSizeMetric = 0.0;
			if (diameterInMetric >= 19)
			{
				if (diameterInMetric <= 32)
				{
					if (fontSize < 48)
					{
						fontSizeMetric = 36;
					}
				}
				else if (diameterInMetric <= 51)
				{
					if (fontSize < 72)
					{
						fontSizeMetric = 54;
					}
				}
				else if (diameterInMetric <= 150)
				{
					if (fontSize < 120)
					{
						fontSizeMetric = 90;
					}
				}
				else if (diameterInMetric <= 250)
				{
					if (fontSize < 240)
					{
						fontSizeMetric = 180;
					}
				}
				else
				{
					if (fontSize < 336)
					{
						fontSizeMetric = 252;
					}
				}
			}
			if (fontSizeMetric > 0.0)
			{
				size = units == MeasureUnits.Metric ?
                    String.Format(PipMarkingLoc.ASMEFontMetric, 
									String.Format(System.Threading.Thread.CurrentThread.CurrentUICulture.NumberFormat,@"{0:0.00}", diameterInMetric),
                                    fontSizeMetric) :
                    String.Format(PipMarkingLoc.ASMEFontEnglish,
                                    new Fraction(diameterInEnglish, 64),
                                    fontSizeMetric);
			}

			return size;
		}
	}
}
