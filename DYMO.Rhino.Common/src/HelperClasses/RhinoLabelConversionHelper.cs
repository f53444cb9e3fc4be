using System;
using System.Xml;
using DYMO.Common;
using DYMO.Rhino.Common.Printers;
using DYMO.Rhino.Common.Printers.Rhino6000ComConverters;


namespace DYMO.Rhino.Common.HelperClasses
{
    /// <summary>
    /// Class to implement the helper methods needed for XML generation to print label in Rhino Printer
    /// </summary>
    public static class RhinoLabelConversionHelper
    {
        /// <summary>
        /// Elements made here carry the "urn:instances" namespace; those from CreateTemplateElement
        /// carry "urn:template".
        /// </summary>
        public static XmlElement CreateLabelElement(XmlDocument doc, string elemName)
        {
            return doc.CreateElement(elemName, @"urn:instances");
        }

        public static XmlElement CreateTemplateElement(XmlDocument doc, string elemName)
        {
            return doc.CreateElement(elemName, @"urn:template");
        }
        /// <summary>
        /// Converts input value to string appropriate for Rhino
        /// </summary>
        /// <param name="value">input value</param>
        /// <returns>Converted value of input</returns>
        public static string BoolToString(bool value)
        {
            // Lowercase literals, unlike bool.ToString, which gives "True".
            return value ? @"true" : @"false";
        }
        /// <summary>
        /// Converts input value to string appropriate for Rhino
        /// </summary>
        /// <param name="value">input value</param>
        /// <param name="shrinkToFit">flag signifying if text shrinking is true</param>
        /// <returns>Converted value of input</returns>
        public static string FontSizeToString(DeviceFont.FontSize value, bool shrinkToFit)
        {
            // Shrink to fit overrides the chosen size.
            if (shrinkToFit)
            {
                return @"auto";
            }

            switch (value)
            {
                // The BIG size maps to "bf", not "big".
                case DeviceFont.FontSize.BIG:
                    return @"bf";

                case DeviceFont.FontSize.XXL:
                    return @"xxl";

                case DeviceFont.FontSize.XL:
                    return @"xl";

                case DeviceFont.FontSize.L:
                    return @"l";

                case DeviceFont.FontSize.M:
                    return @"m";

                case DeviceFont.FontSize.S:
                    return @"s";

                case DeviceFont.FontSize.XS:
                    return @"xs";

                case DeviceFont.FontSize.XXS:
                    return @"xxs";

                default:
                    // Sizes without a mapping throw rather than fall back to a default.
                    throw new System.Exception(string.Format("Unknown font size '{0}'.", value));
            }
        }
        /// <summary>
        /// Converts input value to string appropriate for Rhino
        /// </summary>
        /// <param name="value">input value</param>
        /// <returns>Converted value of input</returns>
        public static string MeasureUnitsToString(MeasureUnits value)
        {
            switch (value)
            {
                case MeasureUnits.Inch:
                    return @"inch";

                case MeasureUnits.Mm:
                    return @"mm";

                default:
                    // Only inches and millimetres map; any other unit throws.
                    throw new Exception(string.Format("Unknown measure units: '{0}'.", value));
            }
        }
        /// <summary>
        /// Converts input value to string appropriate for Rhino
        /// </summary>
        /// <param name="value">input value</param>
        /// <returns>Converted value of input</returns>
        public static string BoxToString(bool value)
        {
            // A box is always drawn as "square"; there is no other box style.
            return value ? @"square" : @"off";
        }
        /// <summary>
        /// Converts input value to string appropriate for Rhino
        /// </summary>
        /// <param name="value">input value</param>
        /// <returns>Converted value of input</returns>
        public static string FontFaceToString(DeviceFont.FontType value)
        {
            switch (value)
            {
                case DeviceFont.FontType.Arial:
                    return @"arial";

                case DeviceFont.FontType.ArialNarrow:
                    return @"arial narrow";

                default:
                    // Only Arial and Arial Narrow map; other faces throw.
                    throw new Exception(string.Format("Unknown font type '{0}'.", value));
            }
        }
    }
}
