// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): XML form of the text styles and texts
// held by data mappings (this stand-in's own format).
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;
using DYMO.DLS.Runtime;

namespace DYMO.WPFCommon.DataSourceClasses
{
    /// <summary>
    /// &lt;TextStyle TextColor HueScale FitMode&gt;&lt;Font Family BaseUri Size Style SkipCompareFontSize/&gt;&lt;/TextStyle&gt;
    /// and &lt;TextData Culture&gt;&lt;Run ...style attributes...&gt;&lt;Font/&gt;&lt;String&gt;text&lt;/String&gt;&lt;/Run&gt;&lt;/TextData&gt;.
    /// </summary>
    internal static class MappingXml
    {
        private const string TextStyleElement = "TextStyle";
        private const string TextDataElement = "TextData";

        public static void WriteTextStyle(XmlWriter writer, TextStyle style)
        {
            if (style != null)
            {
                StyleToXml(TextStyleElement, style).WriteTo(writer);
            }
        }

        /// <summary>Reads a TextStyle element if the reader is on one, else returns null.</summary>
        public static TextStyle ReadTextStyle(XmlReader reader)
        {
            if (reader.NodeType != XmlNodeType.Element || reader.LocalName != TextStyleElement)
            {
                return null;
            }
            return StyleFromXml((XElement)XNode.ReadFrom(reader));
        }

        public static void WriteTextData(XmlWriter writer, TextData data)
        {
            if (data == null || data.StyledText == null)
            {
                return;
            }
            XElement element = new XElement(TextDataElement);
            if (data.StyledText.Culture != null)
            {
                element.Add(new XAttribute("Culture", data.StyledText.Culture.Name));
            }
            foreach (StyledTextElement run in data.StyledText.Elements)
            {
                XElement runElement = run.Attributes != null ? StyleToXml("Run", run.Attributes) : new XElement("Run");
                runElement.Add(new XElement("String", run.String));
                element.Add(runElement);
            }
            element.WriteTo(writer);
        }

        /// <summary>Reads a TextData element if the reader is on one, else returns null.</summary>
        public static TextData ReadTextData(XmlReader reader)
        {
            if (reader.NodeType != XmlNodeType.Element || reader.LocalName != TextDataElement)
            {
                return null;
            }
            XElement element = (XElement)XNode.ReadFrom(reader);
            string culture = (string)element.Attribute("Culture");
            StyledTextBuilder builder = new StyledTextBuilder(culture == null ? null : new CultureInfo(culture));
            foreach (XElement run in element.Elements("Run"))
            {
                builder.Append((string)run.Element("String") ?? string.Empty, run.Attribute("TextColor") != null ? StyleFromXml(run) : null);
            }
            return new TextData(builder.CreateStyledText());
        }

        private static XElement StyleToXml(string name, TextStyle style)
        {
            XElement element = new XElement(name,
                new XAttribute("TextColor", style.TextColor.ToString(CultureInfo.InvariantCulture)),
                new XAttribute("HueScale", style.HueScale),
                new XAttribute("FitMode", style.FitMode));
            FontInfo font = style.FontInfo;
            if (font != null)
            {
                element.Add(new XElement("Font",
                    new XAttribute("Family", font.FontFamily.Source),
                    new XAttribute("BaseUri", font.FontFamily.BaseUri == null ? string.Empty : font.FontFamily.BaseUri.ToString()),
                    new XAttribute("Size", font.Size.ToString("R", CultureInfo.InvariantCulture)),
                    new XAttribute("Style", font.CompositStyle),
                    new XAttribute("SkipCompareFontSize", font.skipCompareFontSize)));
            }
            return element;
        }

        private static TextStyle StyleFromXml(XElement element)
        {
            FontInfo font = null;
            XElement fontElement = element.Element("Font");
            if (fontElement != null)
            {
                string baseUri = (string)fontElement.Attribute("BaseUri");
                string family = (string)fontElement.Attribute("Family");
                FontFamily fontFamily = string.IsNullOrEmpty(baseUri) ? new FontFamily(family) : new FontFamily(new Uri(baseUri), family);
                font = new FontInfo(fontFamily,
                    double.Parse((string)fontElement.Attribute("Size"), CultureInfo.InvariantCulture),
                    (FontInfo.Style)Enum.Parse(typeof(FontInfo.Style), (string)fontElement.Attribute("Style")),
                    (bool)fontElement.Attribute("SkipCompareFontSize"));
            }
            Color color = (Color)ColorConverter.ConvertFromString((string)element.Attribute("TextColor"));
            TextStyle style = new TextStyle(font, color, (int)element.Attribute("HueScale"));
            XAttribute fitMode = element.Attribute("FitMode");
            if (fitMode != null)
            {
                style.setFitmode((TextFitMode)Enum.Parse(typeof(TextFitMode), fitMode.Value));
            }
            return style;
        }
    }
}
