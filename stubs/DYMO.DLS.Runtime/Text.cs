// Stand-in for the maker's DYMO.DLS.Runtime label engine: fonts, text styles and styled text runs (held values only, nothing is measured).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace DYMO.DLS.Runtime
{
    public class FontInfo
    {
        [Flags]
        public enum Style
        {
            Normal = 0,
            Regular = Normal,
            Bold = 1,
            Italic = 2,
            Underline = 4
        }

        public FontInfo(string familyName, double size, Style style)
            : this(new FontFamily(familyName), size, style, false)
        {
        }

        public FontInfo(FontFamily fontFamily, double size, Style style, bool skipCompareFontSize)
        {
            FontFamily = fontFamily;
            Size = size;
            CompositStyle = style;
            this.skipCompareFontSize = skipCompareFontSize;
        }

        public FontFamily FontFamily { get; }

        /// <summary>
        /// Font size in points.
        /// </summary>
        public double Size { get; }

        public Style CompositStyle { get; }

        /// <summary>
        /// When set, Equals ignores the size.
        /// </summary>
        public bool skipCompareFontSize { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as FontInfo;
            if (other == null)
            {
                return false;
            }
            bool sizeMatches = skipCompareFontSize || other.skipCompareFontSize || Size == other.Size;
            return sizeMatches && CompositStyle == other.CompositStyle
                && string.Equals(FontFamily?.Source, other.FontFamily?.Source, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return (FontFamily?.Source ?? string.Empty).ToUpperInvariant().GetHashCode() ^ (int)CompositStyle;
        }
    }

    public class TextStyle
    {
        public TextStyle(FontInfo fontInfo, Color textColor)
            : this(fontInfo, textColor, 100)
        {
        }

        /// <param name="hueScale">Strength of the text colour in percent; 100 is the full colour.</param>
        public TextStyle(FontInfo fontInfo, Color textColor, int hueScale)
        {
            FontInfo = fontInfo;
            TextColor = textColor;
            HueScale = hueScale;
        }

        public FontInfo FontInfo { get; }

        public Color TextColor { get; }

        public int HueScale { get; }

        public TextFitMode FitMode { get; private set; }

        public void setFitmode(TextFitMode fitMode)
        {
            FitMode = fitMode;
        }
    }

    /// <summary>
    /// One run of styled text.
    /// </summary>
    public class StyledTextElement
    {
        public StyledTextElement(string text, TextStyle attributes)
        {
            String = text ?? string.Empty;
            Attributes = attributes;
        }

        public string String { get; }

        public TextStyle Attributes { get; }
    }

    /// <summary>
    /// Text made of runs, each with its own style.
    /// </summary>
    public class StyledText : IEnumerable<StyledTextElement>
    {
        private readonly List<StyledTextElement> _elements;

        public StyledText(string text, TextStyle style)
            : this(text, style, null)
        {
        }

        public StyledText(string text, TextStyle style, CultureInfo culture)
        {
            _elements = new List<StyledTextElement> { new StyledTextElement(text, style) };
            Culture = culture;
        }

        internal StyledText(IEnumerable<StyledTextElement> elements, CultureInfo culture)
        {
            _elements = elements.ToList();
            Culture = culture;
        }

        public CultureInfo Culture { get; }

        public IReadOnlyList<StyledTextElement> Elements
        {
            get { return _elements; }
        }

        /// <summary>
        /// The plain text of all runs.
        /// </summary>
        public string String
        {
            get { return string.Concat(_elements.Select(e => e.String)); }
        }

        /// <summary>
        /// The font of the first run, or null when there is none.
        /// </summary>
        public FontInfo FontInfo
        {
            get { return _elements.Select(e => e.Attributes?.FontInfo).FirstOrDefault(f => f != null); }
        }

        public bool IsEmpty
        {
            get { return String.Length == 0; }
        }

        public IEnumerator<StyledTextElement> GetEnumerator()
        {
            return _elements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class StyledTextBuilder
    {
        private readonly List<StyledTextElement> _elements = new List<StyledTextElement>();
        private readonly CultureInfo _culture;

        public StyledTextBuilder(CultureInfo culture)
        {
            _culture = culture;
        }

        public void Append(string text, TextStyle style)
        {
            _elements.Add(new StyledTextElement(text, style));
        }

        public StyledText CreateStyledText()
        {
            return new StyledText(_elements, _culture);
        }
    }

    /// <summary>
    /// The text of a label object.
    /// </summary>
    public class TextData
    {
        public TextData(StyledText styledText)
        {
            StyledText = styledText;
        }

        /// <summary>
        /// Plain text, as one run without a style.
        /// </summary>
        public TextData(string text)
            : this(new StyledText(text, null))
        {
        }

        public StyledText StyledText { get; }

        public string Text
        {
            get { return StyledText == null ? string.Empty : StyledText.String; }
        }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// Layout settings of a text object's text block.
    /// </summary>
    public class DymoTextBlock
    {
        public TextFitMode FitMode { get; set; }

        public bool Verticalized { get; set; }

        /// <summary>
        /// Text is not formatted by this stand-in; the result is null.
        /// </summary>
        public FormattedText GetFormattedText(FlowDirection flowDirection, char decimalSeparator, char lineSeparator)
        {
            return null;
        }

        /// <summary>
        /// The size WPF measured for the formatted text; empty when there is none.
        /// </summary>
        public Size GetNaturalSize(FormattedText formattedText)
        {
            return formattedText == null ? Size.Empty : new Size(formattedText.WidthIncludingTrailingWhitespace, formattedText.Height);
        }
    }
}
