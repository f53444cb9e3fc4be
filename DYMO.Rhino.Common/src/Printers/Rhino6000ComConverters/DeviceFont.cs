using System;
using DYMO.Common;
using Tools = DYMO.Common.Tools;

namespace DYMO.Rhino.Common.Printers.Rhino6000ComConverters
{
    ///<summary>
    /// Font parameters for SLS print script 
    ///</summary>
    public class DeviceFont
    {
        /// <summary>
        /// Font type
        /// </summary>
        public enum FontType
        {
            /// <summary>
            /// Arial font
            /// </summary>
            Arial,
            /// <summary>
            /// Arial Narrow font
            /// </summary>
            ArialNarrow
        }

        /// <summary>
        /// Font style
        /// </summary>
        [Flags]
        public enum FontStyle
        {
            /// <summary>
            /// Normal text
            /// </summary>
            Regular = 0x00,
            /// <summary>
            /// Bold text
            /// </summary>
            Bold = 0x01,
            /// <summary>
            /// Italic text
            /// </summary>
            Italic = 0x02,
            /// <summary>
            /// Underline text
            /// </summary>
            Underline = 0x08
        }

        /// <summary>
        /// Font size (device font)
        /// </summary>
        public enum FontSize
        {
            /// <summary>
            /// Xxs (5pt)
            /// </summary>
            XXS = 0,
            /// <summary>
            /// Xs (7.5pt)
            /// </summary>
            XS,
            /// <summary>
            /// S (13.1pt - not supported)
            /// </summary>
            S,
            /// <summary>
            /// M (19.8pt)
            /// </summary>
            M,
            /// <summary>
            /// L (22.5pt)
            /// </summary>
            L,
            /// <summary>
            /// Xl (32pt)
            /// </summary>
            XL,
            /// <summary>
            /// Xxl (41.4pt)
            /// </summary>
            XXL,
            /// <summary>
            /// Big (store device fixed size)
            /// </summary>
            BIG,
        }

        /// <summary>
        /// Font size (device font combined with tape widht)
        /// </summary>
        public enum FontSizeAll
        {
            /// <summary>
            /// Xxs (5pt)
            /// </summary>
            XXS = FontSize.XXS,
            /// <summary>
            /// Xs (7.5pt)
            /// </summary>
            XS = FontSize.XS,
            /// <summary>
            /// S (13.1pt - not supported)
            /// </summary>
            S = FontSize.S,
            /// <summary>
            /// M (19.8pt)
            /// </summary>
            M = FontSize.M,
            /// <summary>
            /// L (22.5pt)
            /// </summary>
            L = FontSize.L,
            /// <summary>
            /// Xl (32pt)
            /// </summary>
            XL = FontSize.XL,
            /// <summary>
            /// Xxl (41.4pt)
            /// </summary>
            XXL = FontSize.XXL,

            /// <summary>
            /// Narrow '30030' fonts
            /// </summary>
            BIG1,
            /// <summary>
            /// Narrow '30031' fonts
            /// </summary>
            BIG2,
            /// <summary>
            /// Narrow '30032' fonts
            /// </summary>
            BIG3,
            /// <summary>
            /// Narrow '30033' fonts
            /// </summary>
            BIG4,
            /// <summary>
            /// Narrow '30034' fonts
            /// </summary>
            BIG5,
        }

        /// <summary>
        /// Type of font
        /// </summary>
        FontType _type;

        /// <summary>
        /// Style of font
        /// </summary>
        FontStyle _style;

        #region Font translation data

        private const string SimulatedNarrowFontFamily = "Arial Narrow";
        private const string SimulatedRegularFontFamily = "Arial";

        #endregion

        /// <summary>
        /// Get font size for device font
        /// </summary>
        /// <param name="fontSize"></param>
        /// <returns></returns>
        public static FontSize GetDeviceFontSize(double fontSize)
        {
            // Sizes above 41.4pt, and NaN (every comparison is false for it), fall through to BIG.
            // This is the only size whose preview is not a scaled Arial.
            FontSize size = FontSize.BIG;
            // The bounds are inclusive and checked from smallest to largest, so each size takes
            // the first step that can hold it. For example, 5.3 gives XXS, 12 gives M and 41.5
            // gives BIG. No input ever yields S, so anything between 7.5 and 19.8 goes up to M.
            if (fontSize <= 5.3f)
                size = FontSize.XXS;
            else if (fontSize <= 7.5f)
                size = FontSize.XS;
            else if (fontSize <= 19.8f)
                size = FontSize.M;
            else if (fontSize <= 22.5f)
                size = FontSize.L;
            else if (fontSize <= 32f)
                size = FontSize.XL;
            else if (fontSize <= 41.4f)
                size = FontSize.XXL;
            return size;
        }

        /// <summary>
        /// Get font size for specified device font size
        /// </summary>
        /// <param name="deviceFontSize"></param>
        /// <returns></returns>
        public static double GetFontSizeFromDeviceFontSize(string deviceFontSize)
        {
            // An unmatched or null string keeps this starting value.
            double fsize = 52f;
            switch (deviceFontSize)
            {
                case Tags.SFontSizeBIG:
                    fsize = 52f;
                    break;
                case Tags.SFontSizeXXS:
                    fsize = 7.5f;
                    break;
                case Tags.SFontSizeXS:
                    fsize = 19.8f;
                    break;
                case Tags.SFontSizeM:
                    fsize = 22.5f;
                    break;
                case Tags.SFontSizeL:
                    fsize = 32f;
                    break;
                case Tags.SFontSizeXL:
                    fsize = 41.4f;
                    break;
                default:
                    break;
            }
            return fsize;
        }

        /// <summary>
        /// Font size in device fonts
        /// </summary>
        FontSize _size = FontSize.XXL;

        /// <summary>
        /// Font type
        /// </summary>
        public FontType Type
        {
            get
            {
                return _type;
            }
        }

        /// <summary>
        /// Get font size for tape in device font
        /// Text replacement data - text replacement for normal tape widths
        /// Belongs to specific font size
        /// </summary>
        /// <param name="fontSize">Font size</param>
        /// <param name="tapeWidth">Tape width</param>
        /// <returns>Device font size</returns>
        public static FontSizeAll GetFontSizeAll(DeviceFont.FontSize fontSize, TapeWidth tapeWidth)
        {
            // The seven regular sizes share numeric values with FontSizeAll, so a plain cast is
            // enough. If the order or values of either enum change, this cast breaks.
            switch (fontSize)
            {
                case FontSize.XXS:
                case FontSize.XS:
                case FontSize.S:
                case FontSize.M:
                case FontSize.L:
                case FontSize.XL:
                case FontSize.XXL:
                    return (FontSizeAll)((int)fontSize);
            }
            if (fontSize == FontSize.BIG)
            {
                // Only BIG depends on tape width. The order is reversed: W30030 gives BIG5 and
                // W30034 gives BIG1. FontSizeAllToFontSize must keep the exact inverse of this
                // table.
                switch (tapeWidth)
                {
                    case TapeWidth.W30030:
                        return FontSizeAll.BIG5;
                    case TapeWidth.W30031:
                        return FontSizeAll.BIG4;
                    case TapeWidth.W30032:
                        return FontSizeAll.BIG3;
                    case TapeWidth.W30033:
                        return FontSizeAll.BIG2;
                    case TapeWidth.W30034:
                        return FontSizeAll.BIG1;
                    default:
                        throw new Exception(String.Format("Unexpected Width", tapeWidth));
                }
            }
            throw new Exception(String.Format("Unexpected TapeWidth", fontSize));
        }

        /// <summary>
        /// Get font size for tape in device font
        /// </summary>
        /// <param name="tapeWidth">Tape width</param>
        /// <returns>Device font size</returns>
        public DeviceFont.FontSizeAll GetFontSizeAll(TapeWidth tapeWidth)
        {
            // This uses the stored Size, so a BIG font needs one of the five listed tape widths or
            // the call throws.
            return GetFontSizeAll(Size, tapeWidth);
        }

        /// <summary>
        /// Convert font size to specified device font size on tape with specified width .
        /// Returns font size and  tape width if for this result extra properties need to be specified in printer script.
        /// </summary>
        /// <param name="fontSizeAll">Font size</param>
        /// <returns>Device font size</returns>
        public static Pair<FontSize, TapeWidth> FontSizeAllToFontSize(FontSizeAll fontSizeAll)
        {
            // This is the inverse of GetFontSizeAll. The regular sizes are paired with W30034 as a
            // placeholder width, because their value does not depend on tape width. That way a
            // round trip through both methods gives back the same FontSize.
            switch (fontSizeAll)
            {
                case FontSizeAll.BIG1:
                    return new Pair<FontSize, TapeWidth>(FontSize.BIG, TapeWidth.W30034);
                case FontSizeAll.BIG2:
                    return new Pair<FontSize, TapeWidth>(FontSize.BIG, TapeWidth.W30033);
                case FontSizeAll.BIG3:
                    return new Pair<FontSize, TapeWidth>(FontSize.BIG, TapeWidth.W30032);
                case FontSizeAll.BIG4:
                    return new Pair<FontSize, TapeWidth>(FontSize.BIG, TapeWidth.W30031);
                case FontSizeAll.BIG5:
                    return new Pair<FontSize, TapeWidth>(FontSize.BIG, TapeWidth.W30030);
                case FontSizeAll.XXL:
                    return new Pair<FontSize, TapeWidth>(FontSize.XXL, TapeWidth.W30034);
                case FontSizeAll.XL:
                    return new Pair<FontSize, TapeWidth>(FontSize.XL, TapeWidth.W30034);
                case FontSizeAll.L:
                    return new Pair<FontSize, TapeWidth>(FontSize.L, TapeWidth.W30034);
                case FontSizeAll.M:
                    return new Pair<FontSize, TapeWidth>(FontSize.M, TapeWidth.W30034);
                case FontSizeAll.S:
                    return new Pair<FontSize, TapeWidth>(FontSize.S, TapeWidth.W30034);
                case FontSizeAll.XS:
                    return new Pair<FontSize, TapeWidth>(FontSize.XS, TapeWidth.W30034);
                case FontSizeAll.XXS:
                    return new Pair<FontSize, TapeWidth>(FontSize.XXS, TapeWidth.W30034);
            }
            throw new Exception("Unexpected FontSize");
        }

        /// <summary>
        /// Style of font
        /// </summary>
        public FontSize Size
        {
            get
            {
                return _size;
            }
        }
        /// <summary>
        /// Style of font
        /// </summary>
        public FontStyle Style
        {
            get
            {
                return _style;
            }
        }

        /// <summary>
        /// Initialize Device font object with specified properties
        /// </summary>
        /// <param name="type"></param>
        /// <param name="size"></param>
        /// <param name="style"></param>
        public DeviceFont(FontType type, FontSize size, FontStyle style)
        {
            // Every constructor goes through SetValues, so the BIG-forces-Arial rule holds for
            // every instance.
            SetValues(type, size, style);
        }

        // Set private values with some additional validity check.
        private void SetValues(FontType type, FontSize size, FontStyle style)
        {
            // The fields are only assigned here. After construction the font never changes, which
            // the SimulatedFont cache depends on.
            _type = type;
            _size = size;
            _style = style;
            // it is valid only for regular sized font
            if (_size == FontSize.BIG)
            {
                // A BIG font is always stored as Arial, whatever type was asked for. Copying it
                // with a new FontType therefore still gives Arial.
                _type = FontType.Arial;
            }
        }

        /// <summary>
        /// Create Device font object from dictionary values
        /// </summary>
        /// <param name="dict"></param>
        public DeviceFont(TDictionary dict)
        {
            LoadFromDict(dict);
        }

        /// <summary>
        /// Initialize Device font object with specified font type
        /// </summary>
        /// <param name="font"></param>
        /// <param name="type"></param>
        public DeviceFont(DeviceFont font, FontType type)
        {
            // The source font's fields are read directly. The copy is a new instance with its own
            // empty preview-font cache.
            SetValues(type, font._size, font._style);
        }

        /// <summary>
        /// Initialize Device font object with specified font size
        /// </summary>
        /// <param name="font"></param>
        /// <param name="size"></param>
        public DeviceFont(DeviceFont font, FontSize size)
        {
            SetValues(font._type, size, font._style);
        }

        /// <summary>
        /// Initialize Device font object with specified font style
        /// </summary>
        /// <param name="font"></param>
        /// <param name="style"></param>
        public DeviceFont(DeviceFont font, FontStyle style)
        {
            SetValues(font._type, font._size, style);
        }

        /// <summary>
        /// Get simulated (selected only) font family name
        /// </summary>
        public string SimulatedFontFamily
        {
            get
            {
                // The Size check also covers BIG here, matching the rule in SetValues.
                if (Type == FontType.ArialNarrow && Size != FontSize.BIG)
                {
                    return SimulatedNarrowFontFamily;
                }
                else
                {
                    return SimulatedRegularFontFamily;
                }
            }
        }

        ///<summary>
        /// Select an equivalent .NET font size for simulated font
        /// (When device font is used).
        /// NOTE: chosen equivalent sizes specifically chosen to make the
        /// .NET simulated font won't display any
        /// word wrapping or truncation. So, DO NOT MODIFY without making sure that the
        /// Label Editor still successfully textfits any text
        ///</summary>
        public float SimulatedFontSize
        {
            get
            {
                switch (Size)
                {
                    // These values must stay the same as the thresholds in GetDeviceFontSize,
                    // except that XXS uses 5.2 here and 5.3 there. If they differ, the preview
                    // text size stops matching what the device prints.
                    case FontSize.XXS:
                        // NOTE: in the chosen Arial Narrow font having size 52
                        // the letter height is just 5 pts (but define 5.2pt for better display)
                        return 5.2f;
                    case FontSize.XS:
                        return 7.5f;
                    case FontSize.S:
                        // NOTE: this size is too large for Arial Narrow font - its divided into two lines there.
                        // This size is not chosen for any printer devices, but is defined here instead of 9 just to keep
                        // some minimum buffer in case StarterV2 continues to grow;
                        return 13.1f;
                    case FontSize.M:
                        // NOTE: this is the only single line size value found
                        // that was great for LabelWriter Narrow7 V2_01 text 
                        return 19.8f;
                    case FontSize.L:
                        return 22.5f;
                    case FontSize.XL:
                        return 32f;
                    case FontSize.XXL:
                        return 41.4f;
                    case FontSize.BIG:
                        // Callers must not rely on this value for BIG, because the device prints
                        // BIG at a fixed size.
                        return 1f; // not used; font size is fixed 
                    default:
                        return 0f; // no chosen type for some reason
                }
            }
        }
        ///<summary>
        /// Style of simulated font
        ///</summary >
        public System.Drawing.FontStyle SimulatedFontStyle
        {
            get
            {
                System.Drawing.FontStyle fs = System.Drawing.FontStyle.Regular;
                // Each device flag is tested on its own, so any combination of bold, italic and
                // underline carries over into System.Drawing.FontStyle.
                if ((Style & FontStyle.Bold) == FontStyle.Bold)
                {
                    fs |= System.Drawing.FontStyle.Bold;
                }
                if ((Style & FontStyle.Italic) == FontStyle.Italic)
                {
                    fs |= System.Drawing.FontStyle.Italic;
                }
                // Underline is dropped for BIG, so the preview shows what the device can actually
                // print.
                if ((Style & FontStyle.Underline) == FontStyle.Underline && Size != FontSize.BIG)
                {
                    // Underline do not supported with device fonts
                    fs |= System.Drawing.FontStyle.Underline;
                }
                return fs;
            }
        }
        ///<summary>
        /// Get font for simulation of device font
        ///</summary >
        public System.Drawing.Font SimulatedFont
        {
            get
            {
                // The font is built on first use and then reused. This works because type, size
                // and style cannot change after construction.
                if (_simulatedFont == null)
                {
                    _simulatedFont = new System.Drawing.Font(SimulatedFontFamily, SimulatedFontSize,
                        SimulatedFontStyle, System.Drawing.GraphicsUnit.Point);
                }
                return _simulatedFont;
            }
        }

        private System.Drawing.Font _simulatedFont = null;

        #region Dictionary manipulation methods

        // Keys for device font in label style dictionary
        private const string FontTypeKey = "FontType";
        private const string FontSizeKey = "FontSize";
        private const string FontStyleKey = "FontStyle";

        /// <summary>
        /// Write font data to dictionary
        /// </summary>
        /// <param name="dict"></param>
        public void SaveToDict(TDictionary dict)
        {
            // The key names and the EnumToString format must stay in step with LoadFromDict.
            // Otherwise saved label styles cannot be read back.
            dict.Add(FontTypeKey, Type.EnumToString());
            dict.Add(FontSizeKey, Size.EnumToString());
            dict.Add(FontStyleKey, Style.EnumToString());
        }

        /// <summary>
        /// Load device font data from dictionary
        /// </summary>
        /// <param name="dict"></param>
        private void LoadFromDict(TDictionary dict)
        {
            // All three keys must be present, as written by SaveToDict. The values go through
            // SetValues, so a saved BIG font loads as Arial even if a different type was stored.
            SetValues(Tools.StringToEnum<FontType>(dict[FontTypeKey].ToString()),
                Tools.StringToEnum<FontSize>(dict[FontSizeKey].ToString()),
                Tools.StringToEnum<FontStyle>(dict[FontStyleKey].ToString()));
        }

        #endregion
    }
}
