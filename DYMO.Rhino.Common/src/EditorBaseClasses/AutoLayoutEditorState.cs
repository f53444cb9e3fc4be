using System;
using System.Windows;
using DYMO.DLS.Runtime;
using DYMO.WPFCommon.Controls.FormattingBarControls;

namespace DYMO.Rhino.Common.EditorBaseClasses
{
    /// <summary>
    /// Editor state of the labels whose objects the factory lays out by itself: one text format
    /// for every object, the outlines, the separators. Labels are symmetric unless a state says
    /// otherwise.
    /// </summary>
    [Serializable]
    public class AutoLayoutEditorState : EditorState
    {
        #region Constants

        public const string FONT_SIZE = "FontSize";
        public const string FONT_AUTO_SIZE = "FontAutoSize";
        public const string FONT_BOLD = "FontBold";
        public const string FONT_ITALIC = "FontItalic";
        public const string FONT_UNDERLINE = "FontUnderline";
        public const string TEXT_VERTICAL = "TextVertical";
        public const string TEXT_ROTATION = "TextRotation";
        public const string HORIZONTAL_ALIGNMENT = "HorizontalAlignment";
        public const string VERTICAL_ALIGNMENT = "VerticalAlignment";
        public const string OUTLINE_OBJECT = "OutlineObject";
        public const string OUTLINE_LABEL = "OutlineLabel";
        public const string SEPARATORS = "Separators";
        public const string FORE_COLOR_HUE_SCALE = "ForeColorHueScale";

        public const double DEFAULT_FONT_SIZE = 10;

        #endregion Constants

        [NonSerialized]
        private TextFormattingModel _textFormattingModel;

        public AutoLayoutEditorState(string editorName) : base(editorName)
        {
        }

        /// <summary>
        /// The alignments are kept as the names of their values, so that a saved state names no
        /// WPF type.
        /// </summary>
        protected override void InitializeProperties()
        {
            base.InitializeProperties();
            AddProperty(SYMMETRICLABEL, true);
            AddProperty(FONT_SIZE, DEFAULT_FONT_SIZE);
            AddProperty(FONT_AUTO_SIZE, true);
            AddProperty(FONT_BOLD, false);
            AddProperty(FONT_ITALIC, false);
            AddProperty(FONT_UNDERLINE, false);
            AddProperty(TEXT_VERTICAL, false);
            AddProperty(TEXT_ROTATION, 0.0);
            AddProperty(HORIZONTAL_ALIGNMENT, "Center");
            AddProperty(VERTICAL_ALIGNMENT, "Center");
            AddProperty(OUTLINE_OBJECT, false);
            AddProperty(OUTLINE_LABEL, false);
            AddProperty(SEPARATORS, true);
            AddProperty(FORE_COLOR_HUE_SCALE, 100);
        }

        #region Text Format

        /// <summary>
        /// Font size in points, used when FontAutoSize is off.
        /// </summary>
        public double FontSize
        {
            get { return GetValue<double>(FONT_SIZE); }
            set { SetValue(FONT_SIZE, value); }
        }

        public bool FontAutoSize
        {
            get { return GetValue<bool>(FONT_AUTO_SIZE); }
            set { SetValue(FONT_AUTO_SIZE, value); }
        }

        public bool FontBold
        {
            get { return GetValue<bool>(FONT_BOLD); }
            set { SetValue(FONT_BOLD, value); }
        }

        public bool FontItalic
        {
            get { return GetValue<bool>(FONT_ITALIC); }
            set { SetValue(FONT_ITALIC, value); }
        }

        public bool FontUnderline
        {
            get { return GetValue<bool>(FONT_UNDERLINE); }
            set { SetValue(FONT_UNDERLINE, value); }
        }

        /// <summary>
        /// Bold, italic and underline together.
        /// </summary>
        public FontInfo.Style FontStyle
        {
            get
            {
                FontInfo.Style style = FontInfo.Style.Normal;
                if (FontBold)
                {
                    style |= FontInfo.Style.Bold;
                }
                if (FontItalic)
                {
                    style |= FontInfo.Style.Italic;
                }
                if (FontUnderline)
                {
                    style |= FontInfo.Style.Underline;
                }
                return style;
            }
        }

        /// <summary>
        /// The label font at the state's size and style.
        /// </summary>
        public FontInfo FontInfo
        {
            get { return new FontInfo(RhinoFonts.LabelFontName, FontSize, FontStyle); }
        }

        public bool TextVertical
        {
            get { return GetValue<bool>(TEXT_VERTICAL); }
            set { SetValue(TEXT_VERTICAL, value); }
        }

        /// <summary>
        /// Rotation of the text in degrees.
        /// </summary>
        public double TextRotation
        {
            get { return GetValue<double>(TEXT_ROTATION); }
            set { SetValue(TEXT_ROTATION, value); }
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get { return (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), GetValue<string>(HORIZONTAL_ALIGNMENT)); }
            set { SetValue(HORIZONTAL_ALIGNMENT, value.ToString()); }
        }

        public VerticalAlignment VerticalAlignment
        {
            get { return (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), GetValue<string>(VERTICAL_ALIGNMENT)); }
            set { SetValue(VERTICAL_ALIGNMENT, value.ToString()); }
        }

        /// <summary>
        /// Strength of the text colour in percent, 100 being the cassette's full text colour.
        /// </summary>
        public int ForeColorHueScale
        {
            get { return GetValue<int>(FORE_COLOR_HUE_SCALE); }
            set { SetValue(FORE_COLOR_HUE_SCALE, value); }
        }

        #endregion Text Format

        #region Layout

        /// <summary>
        /// Outline drawn around each object.
        /// </summary>
        public bool OutlineObject
        {
            get { return GetValue<bool>(OUTLINE_OBJECT); }
            set { SetValue(OUTLINE_OBJECT, value); }
        }

        /// <summary>
        /// Outline drawn around the whole label.
        /// </summary>
        public bool OutlineLabel
        {
            get { return GetValue<bool>(OUTLINE_LABEL); }
            set { SetValue(OUTLINE_LABEL, value); }
        }

        /// <summary>
        /// Lines drawn between the objects.
        /// </summary>
        public bool Separators
        {
            get { return GetValue<bool>(SEPARATORS); }
            set { SetValue(SEPARATORS, value); }
        }

        #endregion Layout

        #region Formatting Model

        /// <summary>
        /// The model behind the text formatting bar, made on first use from the state's font.
        /// </summary>
        public TextFormattingModel textformattingModel
        {
            get
            {
                if (_textFormattingModel == null)
                {
                    _textFormattingModel = CreateFormattingModel();
                }
                return _textFormattingModel;
            }
        }

        protected virtual TextFormattingModel CreateFormattingModel()
        {
            return new TextFormattingModel { fontInfor = FontInfo };
        }

        /// <summary>
        /// Gives the formatting model the state's current font.
        /// </summary>
        public void refreshFormattingModel()
        {
            textformattingModel.fontInfor = FontInfo;
        }

        #endregion Formatting Model
    }
}
