// Stand-in for the maker's DYMO.DLS.Runtime label engine: XML reading and writing of label values (this stand-in's own format).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace DYMO.DLS.Runtime
{
    internal static class LabelXml
    {
        public static Color ParseColor(string text)
        {
            string hex = text.TrimStart('#');
            uint value = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            if (hex.Length == 6)
            {
                value |= 0xFF000000;
            }
            return Color.FromArgb((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
        }

        public static T ParseEnum<T>(XAttribute attribute) where T : struct
        {
            return attribute == null ? default(T) : (T)Enum.Parse(typeof(T), attribute.Value);
        }

        public static string Format(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        public static double ParseDouble(XAttribute attribute)
        {
            return double.Parse(attribute.Value, CultureInfo.InvariantCulture);
        }

        public static XElement RectToXml(string name, Rect rect)
        {
            return new XElement(name,
                new XAttribute("X", Format(rect.X)),
                new XAttribute("Y", Format(rect.Y)),
                new XAttribute("Width", Format(rect.Width)),
                new XAttribute("Height", Format(rect.Height)));
        }

        public static Rect RectFromXml(XElement element)
        {
            return new Rect(ParseDouble(element.Attribute("X")), ParseDouble(element.Attribute("Y")),
                ParseDouble(element.Attribute("Width")), ParseDouble(element.Attribute("Height")));
        }

        public static XElement TextStyleToXml(string name, TextStyle style)
        {
            FontInfo font = style.FontInfo;
            var element = new XElement(name,
                new XAttribute("TextColor", style.TextColor.ToString()),
                new XAttribute("HueScale", style.HueScale),
                new XAttribute("FitMode", style.FitMode));
            if (font != null)
            {
                element.Add(new XElement("Font",
                    new XAttribute("Family", font.FontFamily.Source),
                    new XAttribute("BaseUri", font.FontFamily.BaseUri?.ToString() ?? string.Empty),
                    new XAttribute("Size", Format(font.Size)),
                    new XAttribute("Style", font.CompositStyle),
                    new XAttribute("SkipCompareFontSize", font.skipCompareFontSize)));
            }
            return element;
        }

        public static TextStyle TextStyleFromXml(XElement element)
        {
            FontInfo font = null;
            XElement fontElement = element.Element("Font");
            if (fontElement != null)
            {
                string baseUri = (string)fontElement.Attribute("BaseUri");
                string family = (string)fontElement.Attribute("Family");
                FontFamily fontFamily = string.IsNullOrEmpty(baseUri)
                    ? new FontFamily(family)
                    : new FontFamily(new Uri(baseUri), family);
                font = new FontInfo(fontFamily, ParseDouble(fontElement.Attribute("Size")),
                    ParseEnum<FontInfo.Style>(fontElement.Attribute("Style")),
                    (bool)fontElement.Attribute("SkipCompareFontSize"));
            }
            var style = new TextStyle(font, ParseColor((string)element.Attribute("TextColor")), (int)element.Attribute("HueScale"));
            style.setFitmode(ParseEnum<TextFitMode>(element.Attribute("FitMode")));
            return style;
        }

        public static XElement StyledTextToXml(string name, StyledText text)
        {
            var element = new XElement(name);
            if (text.Culture != null)
            {
                element.Add(new XAttribute("Culture", text.Culture.Name));
            }
            foreach (StyledTextElement run in text.Elements)
            {
                XElement runElement = run.Attributes != null ? TextStyleToXml("Run", run.Attributes) : new XElement("Run");
                runElement.Add(new XElement("String", run.String));
                element.Add(runElement);
            }
            return element;
        }

        public static StyledText StyledTextFromXml(XElement element)
        {
            string culture = (string)element.Attribute("Culture");
            return new StyledText(
                element.Elements("Run").Select(run => new StyledTextElement(
                    (string)run.Element("String"),
                    run.Attribute("TextColor") != null ? TextStyleFromXml(run) : null)),
                culture == null ? null : new CultureInfo(culture));
        }

        public static string ImageToBase64(BitmapSource image)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(image));
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public static BitmapSource ImageFromBase64(string text)
        {
            using (var stream = new MemoryStream(Convert.FromBase64String(text)))
            {
                BitmapFrame frame = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                frame.Freeze();
                return frame;
            }
        }
    }
}
