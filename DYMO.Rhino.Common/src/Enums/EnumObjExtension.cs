/*
 * Extension methods on enums: a flag-containment test for printer status, a conversion from tape
 * width to a number, and a test for whether two layout types share a flag.
 */
namespace DYMO.Rhino.Common.Enums
{
    using System;

    public static class EnumObjExtension
    {
        /// <summary>
        /// check whether the printer status contains the other status
        /// </summary>
        public static bool ValueIsExist(this EOfficePrinterStatus tPrinter, EOfficePrinterStatus other)
        {
            // True only when every bit of other is also set in tPrinter, so an other of zero
            // always gives true.
            return (tPrinter & other) == other;
        }
    }

    public static class TapeWidthExtension
    {
        /// <summary>
        /// Convert Tape width into corresponding double
        /// </summary>
        public static double ToDouble(this ETapeWidth width)
        {
            double result = 0;

            // Returns the width in inches that the member name states, for example HalfInch gives
            // 0.5.
            switch (width)
            {
                case ETapeWidth.QuarterInch:
                    result = 0.25;
                    break;
                case ETapeWidth.HalfInch:
                    result = 0.5;
                    break;
                case ETapeWidth.ThreeQuarterInch:
                    result = 0.75;
                    break;
                case ETapeWidth.OneInch:
                    result = 1;
                    break;
                case ETapeWidth.TwoInch:
                    result = 2;
                    break;
                case ETapeWidth.FourInch:
                    result = 4;
                    break;
                case ETapeWidth.EightInch:
                    result = 8;
                    break;
                default:
                    // Any value not listed above, including combined or undefined values, throws.
                    throw new ArgumentException();
            }

            return result;
        }
    }

    public static class EnumObjectExtension
    {
        /// <summary>
        /// check whether the two layout types have a value in common
        /// </summary>
        public static bool ValueInCommon(this EObjectLayoutType layoutType, EObjectLayoutType other)
        {
            var bInCommon = false;
            // Only defined members are tested, so the inputs share a value when both contain all
            // bits of one member. For example, A|B against B is true. If the enum defines a zero
            // member, that member passes for any inputs.
            foreach (EObjectLayoutType item in Enum.GetValues(typeof(EObjectLayoutType)))
            {
                if ((other & item) == item && (layoutType & item) == item)
                {
                    bInCommon = true;
                    break;
                }
            }
            return bInCommon;
        }
    }
}
