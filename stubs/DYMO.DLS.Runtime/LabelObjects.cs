// Stand-in for the maker's DYMO.DLS.Runtime label engine: label objects (text, image, shape, barcode) that hold, clone and save their values; nothing is drawn or measured.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using DYMO.Common;

namespace DYMO.DLS.Runtime
{
    public abstract class LabelObject : ICloneable
    {
        protected LabelObject(string name)
        {
            Name = name ?? string.Empty;
            ForegroundColor = Colors.Black;
            BackgroundColor = Colors.Transparent;
            OutlineColor = Colors.Black;
        }

        public string Name { get; set; }

        /// <summary>
        /// Name of the object this one is a linked copy of; empty for an original.
        /// </summary>
        public string LinkedObjectName { get; set; }

        public Color ForegroundColor { get; set; }

        public Color BackgroundColor { get; set; }

        public Color OutlineColor { get; set; }

        public bool IsOutlined { get; set; }

        public WidgetRotation Rotation { get; set; }

        /// <summary>
        /// The object's text; null for objects without text.
        /// </summary>
        public virtual TextData TextData
        {
            get { return null; }
        }

        /// <summary>
        /// A deep copy of the object.
        /// </summary>
        public virtual object Clone()
        {
            return MemberwiseClone();
        }

        internal XElement ToXml()
        {
            var element = new XElement(GetType().Name,
                new XAttribute("Name", Name),
                new XAttribute("LinkedObjectName", LinkedObjectName ?? string.Empty),
                new XAttribute("ForegroundColor", ForegroundColor.ToString()),
                new XAttribute("BackgroundColor", BackgroundColor.ToString()),
                new XAttribute("OutlineColor", OutlineColor.ToString()),
                new XAttribute("IsOutlined", IsOutlined),
                new XAttribute("Rotation", Rotation));
            WriteXml(element);
            return element;
        }

        internal static LabelObject FromXml(XElement element)
        {
            LabelObject labelObject;
            switch (element.Name.LocalName)
            {
                case nameof(TextObject):
                    labelObject = new TextObject();
                    break;
                case nameof(ImageObject):
                    labelObject = new ImageObject(null, null);
                    break;
                case nameof(ShapeObject):
                    labelObject = new ShapeObject(null, Colors.Transparent, Colors.Black, ShapeType.Line);
                    break;
                case nameof(BarcodeObject):
                    labelObject = new BarcodeObject(null, null, BarcodeType.CODE_128);
                    break;
                default:
                    throw new InvalidOperationException("Unknown label object element " + element.Name.LocalName);
            }
            labelObject.Name = (string)element.Attribute("Name");
            string linked = (string)element.Attribute("LinkedObjectName");
            labelObject.LinkedObjectName = string.IsNullOrEmpty(linked) ? null : linked;
            labelObject.ForegroundColor = LabelXml.ParseColor((string)element.Attribute("ForegroundColor"));
            labelObject.BackgroundColor = LabelXml.ParseColor((string)element.Attribute("BackgroundColor"));
            labelObject.OutlineColor = LabelXml.ParseColor((string)element.Attribute("OutlineColor"));
            labelObject.IsOutlined = (bool)element.Attribute("IsOutlined");
            labelObject.Rotation = LabelXml.ParseEnum<WidgetRotation>(element.Attribute("Rotation"));
            labelObject.ReadXml(element);
            return labelObject;
        }

        internal abstract void WriteXml(XElement element);

        internal abstract void ReadXml(XElement element);
    }

    public class TextObject : LabelObject
    {
        private DymoTextBlock _textBlock = new DymoTextBlock();

        public TextObject()
            : this(string.Empty, null)
        {
        }

        public TextObject(string name, StyledText styledText)
            : base(name)
        {
            StyledText = styledText;
        }

        public StyledText StyledText { get; set; }

        public override TextData TextData
        {
            get { return new TextData(StyledText); }
        }

        /// <summary>
        /// The object's text, as TextData.
        /// </summary>
        public TextData Data
        {
            get { return TextData; }
        }

        /// <summary>
        /// The override when set, else the style of the first run, else a 10 pt Arial black style.
        /// </summary>
        public TextStyle DefaultTextStyle
        {
            get
            {
                if (DefaultTextStyleOverride != null)
                {
                    return DefaultTextStyleOverride;
                }
                TextStyle first = StyledText?.Elements.Select(e => e.Attributes).FirstOrDefault(a => a != null);
                return first ?? new TextStyle(new FontInfo("Arial", 10, FontInfo.Style.Normal), ForegroundColor);
            }
        }

        public TextStyle DefaultTextStyleOverride { get; set; }

        public DymoTextBlock DymoTextBlock
        {
            get { return _textBlock; }
        }

        public TextFitMode FitMode
        {
            get { return _textBlock.FitMode; }
            set { _textBlock.FitMode = value; }
        }

        public bool Verticalized
        {
            get { return _textBlock.Verticalized; }
            set { _textBlock.Verticalized = value; }
        }

        /// <summary>
        /// Font family name of the default style; setting it changes the family of every run.
        /// </summary>
        public string FontName
        {
            get { return DefaultTextStyle.FontInfo.FontFamily.Source; }
            set { Restyle(f => new FontInfo(new FontFamily(value), f.Size, f.CompositStyle, f.skipCompareFontSize)); }
        }

        /// <summary>
        /// Font size of the default style; setting it changes the size of every run.
        /// </summary>
        public double FontSizeInPoints
        {
            get { return DefaultTextStyle.FontInfo.Size; }
            set { Restyle(f => new FontInfo(f.FontFamily, value, f.CompositStyle, f.skipCompareFontSize)); }
        }

        /// <summary>
        /// Font style of the default style; setting it changes the style of every run.
        /// </summary>
        public FontInfo.Style FontStyle
        {
            get { return DefaultTextStyle.FontInfo.CompositStyle; }
            set { Restyle(f => new FontInfo(f.FontFamily, f.Size, value, f.skipCompareFontSize)); }
        }

        public TextAlignment HorizontalAlignment { get; set; }

        public TextVerticalAlignment VerticalAlignment { get; set; }

        public bool IsAutoLayout { get; set; }

        public bool UseFullFontHeight { get; set; }

        /// <summary>
        /// Sets both colours and gives every run the foreground colour.
        /// </summary>
        public void ResetToDefaultColors(Color background, Color foreground)
        {
            BackgroundColor = background;
            ForegroundColor = foreground;
            if (StyledText != null)
            {
                StyledText = new StyledText(
                    StyledText.Elements.Select(e => new StyledTextElement(e.String,
                        new TextStyle(e.Attributes?.FontInfo ?? DefaultTextStyle.FontInfo, foreground, 100))),
                    StyledText.Culture);
            }
        }

        /// <summary>
        /// Text is not measured by this stand-in: the given size is returned and the expected size
        /// is left as it is.
        /// </summary>
        public double GetAutolayoutAutoFitInPoints(FlowDirection flowDirection, Rect bounds, WidgetRotation rotation,
            double fontSizeInPoints, ref Size expectedSize)
        {
            return fontSizeInPoints;
        }

        public override object Clone()
        {
            var copy = (TextObject)base.Clone();
            copy._textBlock = new DymoTextBlock { FitMode = FitMode, Verticalized = Verticalized };
            return copy;
        }

        internal override void WriteXml(XElement element)
        {
            element.Add(
                new XAttribute("HorizontalAlignment", HorizontalAlignment),
                new XAttribute("VerticalAlignment", VerticalAlignment),
                new XAttribute("FitMode", FitMode),
                new XAttribute("Verticalized", Verticalized),
                new XAttribute("IsAutoLayout", IsAutoLayout),
                new XAttribute("UseFullFontHeight", UseFullFontHeight));
            if (StyledText != null)
            {
                element.Add(LabelXml.StyledTextToXml("StyledText", StyledText));
            }
            if (DefaultTextStyleOverride != null)
            {
                element.Add(LabelXml.TextStyleToXml("DefaultTextStyleOverride", DefaultTextStyleOverride));
            }
        }

        internal override void ReadXml(XElement element)
        {
            HorizontalAlignment = LabelXml.ParseEnum<TextAlignment>(element.Attribute("HorizontalAlignment"));
            VerticalAlignment = LabelXml.ParseEnum<TextVerticalAlignment>(element.Attribute("VerticalAlignment"));
            FitMode = LabelXml.ParseEnum<TextFitMode>(element.Attribute("FitMode"));
            Verticalized = (bool)element.Attribute("Verticalized");
            IsAutoLayout = (bool)element.Attribute("IsAutoLayout");
            UseFullFontHeight = (bool)element.Attribute("UseFullFontHeight");
            XElement text = element.Element("StyledText");
            StyledText = text == null ? null : LabelXml.StyledTextFromXml(text);
            XElement style = element.Element("DefaultTextStyleOverride");
            DefaultTextStyleOverride = style == null ? null : LabelXml.TextStyleFromXml(style);
        }

        private void Restyle(Func<FontInfo, FontInfo> change)
        {
            if (DefaultTextStyleOverride != null)
            {
                DefaultTextStyleOverride = new TextStyle(change(DefaultTextStyleOverride.FontInfo),
                    DefaultTextStyleOverride.TextColor, DefaultTextStyleOverride.HueScale);
            }
            TextStyle fallback = DefaultTextStyle;
            if (StyledText == null)
            {
                StyledText = new StyledText(string.Empty, new TextStyle(change(fallback.FontInfo), fallback.TextColor, fallback.HueScale));
                return;
            }
            StyledText = new StyledText(
                StyledText.Elements.Select(e =>
                {
                    TextStyle style = e.Attributes ?? fallback;
                    return new StyledTextElement(e.String, new TextStyle(change(style.FontInfo), style.TextColor, style.HueScale));
                }),
                StyledText.Culture);
        }
    }

    public class ImageObject : LabelObject
    {
        public ImageObject(string name, BitmapSource image)
            : base(name)
        {
            Image = image;
        }

        public BitmapSource Image { get; set; }

        public ScaleMode ScaleMode { get; set; }

        public Color BorderColor { get; set; }

        internal override void WriteXml(XElement element)
        {
            element.Add(new XAttribute("ScaleMode", ScaleMode), new XAttribute("BorderColor", BorderColor.ToString()));
            if (Image != null)
            {
                element.Add(new XElement("Image", LabelXml.ImageToBase64(Image)));
            }
        }

        internal override void ReadXml(XElement element)
        {
            ScaleMode = LabelXml.ParseEnum<ScaleMode>(element.Attribute("ScaleMode"));
            BorderColor = LabelXml.ParseColor((string)element.Attribute("BorderColor"));
            XElement image = element.Element("Image");
            Image = image == null ? null : LabelXml.ImageFromBase64(image.Value);
        }
    }

    public class ShapeObject : LabelObject
    {
        public ShapeObject(string name, Color fillColor, Color foregroundColor, ShapeType shapeType)
            : base(name)
        {
            FillColor = fillColor;
            ForegroundColor = foregroundColor;
            ShapeType = shapeType;
            LineWidth = 1.0;
        }

        public Color FillColor { get; set; }

        public ShapeType ShapeType { get; set; }

        public double LineWidth { get; set; }

        public ImageAlignment LineAlignment { get; set; }

        public ShapeStrokeDashPattern DashPenPattern { get; set; }

        internal override void WriteXml(XElement element)
        {
            element.Add(
                new XAttribute("FillColor", FillColor.ToString()),
                new XAttribute("ShapeType", ShapeType),
                new XAttribute("LineWidth", LabelXml.Format(LineWidth)),
                new XAttribute("LineAlignment", LineAlignment),
                new XAttribute("DashPenPattern", DashPenPattern));
        }

        internal override void ReadXml(XElement element)
        {
            FillColor = LabelXml.ParseColor((string)element.Attribute("FillColor"));
            ShapeType = LabelXml.ParseEnum<ShapeType>(element.Attribute("ShapeType"));
            LineWidth = LabelXml.ParseDouble(element.Attribute("LineWidth"));
            LineAlignment = LabelXml.ParseEnum<ImageAlignment>(element.Attribute("LineAlignment"));
            DashPenPattern = LabelXml.ParseEnum<ShapeStrokeDashPattern>(element.Attribute("DashPenPattern"));
        }
    }

    public class BarcodeObject : LabelObject
    {
        public BarcodeObject(string name, string barcodeText, BarcodeType barcodeType)
            : base(name)
        {
            BarcodeText = barcodeText ?? string.Empty;
            BarcodeType = barcodeType;
        }

        public string BarcodeText { get; set; }

        public BarcodeType BarcodeType { get; set; }

        internal override void WriteXml(XElement element)
        {
            element.Add(new XAttribute("BarcodeType", BarcodeType), new XAttribute("BarcodeText", BarcodeText));
        }

        internal override void ReadXml(XElement element)
        {
            BarcodeType = LabelXml.ParseEnum<BarcodeType>(element.Attribute("BarcodeType"));
            BarcodeText = (string)element.Attribute("BarcodeText");
        }
    }
}
