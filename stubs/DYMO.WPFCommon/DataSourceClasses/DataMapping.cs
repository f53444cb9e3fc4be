// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): mapping of data fields and fixed text
// onto one label object.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System.Xml;
using DYMO.DLS.Runtime;

namespace DYMO.WPFCommon.DataSourceClasses
{
    /// <summary>
    /// What label object TargetFieldName shows: the concatenation of its Items (data fields and
    /// fixed texts) in order.
    /// </summary>
    public class DataMapping : ICloneable
    {
        public DataMapping(string targetFieldName)
        {
            TargetFieldName = targetFieldName;
            Items = new DataMappingItemCollection();
        }

        public DataMapping(string targetFieldName, IEnumerable<DataMappingItem> items)
            : this(targetFieldName)
        {
            foreach (DataMappingItem item in items)
            {
                Items.Add(item);
            }
        }

        /// <summary>Name of the label object the mapping fills.</summary>
        public string TargetFieldName { get; set; }

        public DataMappingItemCollection Items { get; private set; }

        public object Clone()
        {
            return new DataMapping(TargetFieldName, Items.Select(i => (DataMappingItem)i.Clone()));
        }

        public override bool Equals(object obj)
        {
            DataMapping other = obj as DataMapping;
            return other != null
                && other.TargetFieldName == TargetFieldName
                && other.Items.Count == Items.Count
                && Items.Zip(other.Items, (a, b) => a.Equals(b)).All(e => e);
        }

        public override int GetHashCode()
        {
            return (TargetFieldName ?? string.Empty).GetHashCode();
        }
    }

    /// <summary>
    /// The items of one mapping.
    /// </summary>
    public class DataMappingItemCollection : Collection<DataMappingItem>
    {
        /// <summary>
        /// First field item reading the column fieldName, or null.
        /// </summary>
        public DataMappingFieldItem FindFieldItem(string fieldName)
        {
            return this.OfType<DataMappingFieldItem>().FirstOrDefault(i => i.FieldName == fieldName);
        }
    }

    /// <summary>
    /// One part of a mapping.
    /// </summary>
    public abstract class DataMappingItem : ICloneable
    {
        public abstract object Clone();

        /// <summary>Writes the item as one element of the mapping XML.</summary>
        internal abstract void WriteXml(XmlWriter writer);

        /// <summary>Gives the item's text the foreground colour, keeping its fonts.</summary>
        internal abstract void UpdateColor(Color foreground);

        /// <summary>Same font, colour and hue scale (or both null).</summary>
        internal static bool StyleEquals(TextStyle a, TextStyle b)
        {
            if (a == null || b == null)
            {
                return a == b;
            }
            return Equals(a.FontInfo, b.FontInfo) && a.TextColor == b.TextColor && a.HueScale == b.HueScale;
        }

        /// <summary>Same runs: equal strings in equal styles (or both null).</summary>
        internal static bool TextEquals(TextData a, TextData b)
        {
            StyledText x = a == null ? null : a.StyledText;
            StyledText y = b == null ? null : b.StyledText;
            if (x == null || y == null)
            {
                return x == y;
            }
            return x.Elements.Count == y.Elements.Count
                && x.Elements.Zip(y.Elements, (e, f) => e.String == f.String && StyleEquals(e.Attributes, f.Attributes)).All(same => same);
        }

        internal static TextStyle Recolor(TextStyle style, Color foreground)
        {
            TextStyle recolored = new TextStyle(style.FontInfo, foreground, style.HueScale);
            recolored.setFitmode(style.FitMode);
            return recolored;
        }
    }

    /// <summary>
    /// The value of the data column FieldName, shown in FieldStyle.
    /// </summary>
    public class DataMappingFieldItem : DataMappingItem
    {
        public DataMappingFieldItem(string fieldName, TextStyle fieldStyle)
        {
            FieldName = fieldName;
            FieldStyle = fieldStyle;
        }

        public string FieldName { get; set; }

        public TextStyle FieldStyle { get; set; }

        internal const string ElementName = "FieldItem";

        public override object Clone()
        {
            return new DataMappingFieldItem(FieldName, FieldStyle);
        }

        internal override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(ElementName);
            writer.WriteAttributeString("FieldName", FieldName ?? string.Empty);
            MappingXml.WriteTextStyle(writer, FieldStyle);
            writer.WriteEndElement();
        }

        /// <summary>Reads the FieldItem element the reader is on.</summary>
        internal static DataMappingFieldItem ReadXml(XmlReader reader)
        {
            string fieldName = reader.GetAttribute("FieldName");
            TextStyle style = null;
            if (reader.IsEmptyElement)
            {
                reader.Read();
            }
            else
            {
                reader.ReadStartElement();
                reader.MoveToContent();
                style = MappingXml.ReadTextStyle(reader);
                reader.MoveToContent();
                reader.ReadEndElement();
            }
            return new DataMappingFieldItem(fieldName, style);
        }

        internal override void UpdateColor(Color foreground)
        {
            if (FieldStyle != null)
            {
                FieldStyle = Recolor(FieldStyle, foreground);
            }
        }

        public override bool Equals(object obj)
        {
            DataMappingFieldItem other = obj as DataMappingFieldItem;
            return other != null && other.FieldName == FieldName && StyleEquals(other.FieldStyle, FieldStyle);
        }

        public override int GetHashCode()
        {
            return (FieldName ?? string.Empty).GetHashCode();
        }
    }

    /// <summary>
    /// A fixed (styled) text.
    /// </summary>
    public class DataMappingTextItem : DataMappingItem
    {
        public DataMappingTextItem(TextData text)
        {
            Text = text;
        }

        public TextData Text { get; set; }

        /// <summary>Font of the text; null when there is no text.</summary>
        public FontInfo FontInfo
        {
            get { return Text == null || Text.StyledText == null ? null : Text.StyledText.FontInfo; }
        }

        internal const string ElementName = "TextItem";

        public override object Clone()
        {
            return new DataMappingTextItem(Text);
        }

        internal override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(ElementName);
            MappingXml.WriteTextData(writer, Text);
            writer.WriteEndElement();
        }

        /// <summary>Reads the TextItem element the reader is on.</summary>
        internal static DataMappingTextItem ReadXml(XmlReader reader)
        {
            TextData data = null;
            if (reader.IsEmptyElement)
            {
                reader.Read();
            }
            else
            {
                reader.ReadStartElement();
                reader.MoveToContent();
                data = MappingXml.ReadTextData(reader);
                reader.MoveToContent();
                reader.ReadEndElement();
            }
            return new DataMappingTextItem(data);
        }

        internal override void UpdateColor(Color foreground)
        {
            if (Text == null || Text.StyledText == null)
            {
                return;
            }
            StyledTextBuilder builder = new StyledTextBuilder(Text.StyledText.Culture);
            foreach (StyledTextElement run in Text.StyledText.Elements)
            {
                builder.Append(run.String, run.Attributes == null ? null : Recolor(run.Attributes, foreground));
            }
            Text = new TextData(builder.CreateStyledText());
        }

        public override bool Equals(object obj)
        {
            DataMappingTextItem other = obj as DataMappingTextItem;
            return other != null && TextEquals(other.Text, Text);
        }

        public override int GetHashCode()
        {
            return Text == null || Text.Text == null ? 0 : Text.Text.GetHashCode();
        }
    }
}
