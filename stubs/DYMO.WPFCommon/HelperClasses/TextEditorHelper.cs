// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): converts editor text settings to label engine values.
using System;
using System.Windows;
using DYMO.Common;
using DYMO.DLS.Runtime;
using TextAlignment = DYMO.DLS.Runtime.TextAlignment;

namespace DYMO.WPFCommon.HelperClasses
{
    public static class TextEditorHelper
    {
        /// <summary>Left, Center and Right map to themselves; Stretch maps to Justify.</summary>
        public static TextAlignment getRunTimeHAlignmentFromAlignment(HorizontalAlignment alignment)
        {
            switch (alignment)
            {
                case HorizontalAlignment.Left:
                    return TextAlignment.Left;
                case HorizontalAlignment.Right:
                    return TextAlignment.Right;
                case HorizontalAlignment.Stretch:
                    return TextAlignment.Justify;
                default:
                    return TextAlignment.Center;
            }
        }

        /// <summary>Top, Center and Bottom map to themselves; Stretch maps to Center.</summary>
        public static TextVerticalAlignment getRunTimeVAlignmentFromAlignment(VerticalAlignment alignment)
        {
            switch (alignment)
            {
                case VerticalAlignment.Top:
                    return TextVerticalAlignment.Top;
                case VerticalAlignment.Bottom:
                    return TextVerticalAlignment.Bottom;
                default:
                    return TextVerticalAlignment.Center;
            }
        }

        /// <summary>
        /// The rotation nearest to angle (degrees, any sign), e.g. -90 gives Degrees270 and 100
        /// gives Degrees90.
        /// </summary>
        public static WidgetRotation getWidgetfromAngle(double angle)
        {
            int quarter = (int)Math.Round(angle / 90.0);
            int degrees = ((quarter % 4) + 4) % 4 * 90;
            return (WidgetRotation)degrees;
        }
    }
}
