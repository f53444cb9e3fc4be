// Stand-in for the maker's DYMO.Common library: measure units and length conversions (twips, DIPs, units).
using System;

namespace DYMO.Common
{
    /// <summary>
    /// Length units. The aliases name the same unit: English and Inches mean inches, Metric and
    /// Millimeters mean millimetres.
    /// </summary>
    public enum MeasureUnits
    {
        Inch = 0,
        English = Inch,
        Inches = Inch,
        INCH = Inch,
        Millimeter = 1,
        Metric = Millimeter,
        Millimeters = Millimeter,
        MM = Millimeter,
        Mm = Millimeter,
        Cm = 2,
        Points = 3,
        TWIPS = 4
    }

    /// <summary>
    /// Conversions between twips (1/1440 inch), device independent pixels (1/96 inch) and units.
    /// </summary>
    public static class LengthConverters
    {
        private const double TwipsPerInch = 1440.0;
        private const double DipsPerInch = 96.0;

        /// <summary>
        /// The length in twips; the unit is inches when not given.
        /// </summary>
        public static double ToTWIPS(double value, MeasureUnits units = MeasureUnits.Inch)
        {
            return value * TwipsPerUnit(units);
        }

        public static double FromTWIPS(double twips, MeasureUnits units)
        {
            return twips / TwipsPerUnit(units);
        }

        /// <summary>
        /// The length in DIPs; the unit is inches when not given.
        /// </summary>
        public static double ToDIPS(double value, MeasureUnits units = MeasureUnits.Inch)
        {
            return TwipsToDips(ToTWIPS(value, units));
        }

        public static double FromDIPS(double dips, MeasureUnits units)
        {
            return FromTWIPS(DipsToTwips(dips), units);
        }

        public static double DipsToTwips(double dips)
        {
            return dips * TwipsPerInch / DipsPerInch;
        }

        public static double TwipsToDips(this double twips)
        {
            return twips * DipsPerInch / TwipsPerInch;
        }

        /// <summary>
        /// True when the two lengths are within one twip of each other.
        /// </summary>
        public static bool CompareTWIPS(double newValue, double oldValue)
        {
            return Math.Abs(newValue - oldValue) < 1.0;
        }

        /// <summary>
        /// True when the two lengths are within 1/64 inch of each other.
        /// </summary>
        public static bool CompareTWIPS64(double newValue, double oldValue)
        {
            return Math.Abs(newValue - oldValue) < TwipsPerInch / 64.0;
        }

        private static double TwipsPerUnit(MeasureUnits units)
        {
            switch (units)
            {
                case MeasureUnits.Inch:
                    return TwipsPerInch;
                case MeasureUnits.Millimeter:
                    return TwipsPerInch / 25.4;
                case MeasureUnits.Cm:
                    return TwipsPerInch / 2.54;
                case MeasureUnits.Points:
                    return 20.0;
                case MeasureUnits.TWIPS:
                    return 1.0;
                default:
                    throw new ArgumentOutOfRangeException(nameof(units));
            }
        }
    }
}
