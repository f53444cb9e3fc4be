namespace DYMO.Rhino.Common.Printers.Rhino6000ComConverters
{
    /// <summary>
    /// Class that contains all xml tags used in LWX file.
    /// </summary>
    public class Tags
    {
        //
        // Label instance schema tags.
        // 

        /// <summary>
        /// General tag
        /// </summary>
        public const string GeneralTag = "GENERAL";

        /// <summary>
        /// Fixed tag
        /// </summary>
        public const string FixedTag = "FIXED_LENGTH";

        /// <summary>
        /// Flag tag
        /// </summary>
        public const string FlagTag = "FLAG";

        /// <summary>
        /// PatchPanel Tag
        /// </summary>
        public const string PatchPanelTag = "PATCH_PANEL";

        /// <summary>
        /// Veritcal tag
        /// </summary>
        public const string VerticalTag = "VERTICAL";

        /// <summary>
        /// Wrap horizontal tag
        /// </summary>
        public const string WrapHorizontalTag = "HORIZONTAL_WRAP";

        /// <summary>
        /// Wrap vertical tag
        /// </summary>
        public const string WrapVerticalTag = "VERTICAL_WRAP";

        /// <summary>
        /// Self laminating tag
        /// </summary>
        public const string SelfLamTag = "SELF_LAM";

        /// <summary>
        /// Module tag
        /// </summary>
        public const string ModuleTag = "MODULE_MARKING";

        /// <summary>
        /// Terminal block tag
        /// </summary>
        public const string TerminalBlockTag = "TERMINAL_BLOCK";

        /// <summary>
        /// Terminal tag.
        /// </summary>
        public const string TerminalTag = "TERMINAL";

        /// <summary>
        /// Text tag. Used for text objects in model template and label instance.
        /// </summary>
        public const string TextTag = "TEXT";

        /// <summary>
        /// Barcode tag. Used for barcode object in label instance only.
        /// </summary>
        public const string BarcodeTag = "BARCODE";

        /// <summary>
        /// Name of the atribute that hold barcode type.
        /// </summary>
        public const string BarcodeTypeTag = "BARCODE_TYPE";

        /// <summary>
        /// Name of element that hold barcode value.
        /// </summary>
        public const string BarcodeValueTag = "BARCODE_VALUE";

        /// <summary>
        /// Name of the atribute that hold symbol.
        /// </summary>
        public const string SymbolTag = "SYMBOL";

        /// <summary>
        /// Symbol atribute tag, used for storing symbol code.
        /// Symbols are stored just like normal text in model template, but with this
        /// atribute added .
        /// </summary>
        public const string CodeAttr = "CODE";

        /// <summary>
        /// New line tag.
        /// </summary>
        public const string NewLineTag = "NEWLINE";

        /// <summary>
        /// File tag  - not used
        /// </summary>
        public const string FileTag = "FILE";

        /// <summary>
        /// Label name tag.
        /// </summary>
        public const string LabelNameTag = "LABEL_NAME";

        /// <summary>
        /// Model template file used for this label instance.
        /// </summary>
        public const string TemplateTag = "TEMPLATE";

        /// <summary>
        /// Label content. Contain all labels (printing jobs to done on single printing).
        /// </summary>
        public const string ContentTag = "CONTENT";

        //
        //  Model template and default object graph tags.
        //

        /// <summary>
        /// Label graph tag.
        /// </summary>
        public const string CommonSettingsTag = "COMMON_SETTINGS";

        /// <summary>
        /// Settings tag, that contain all properties for TerminalBlock, Field, and Barcode .
        /// </summary>
        public const string SettingsTag = "SETTINGS";

        /// <summary>
        /// Font size tag.
        /// </summary>
        public const string FontSizeTag = "FONT_SIZE";

        /// <summary>
        /// Font face tag.
        /// </summary>
        public const string FontFaceTag = "FONT_FACE";

        /// <summary>
        /// Bold tag.
        /// </summary>
        public const string BoldTag = "BOLD";

        /// <summary>
        /// Italic tag.
        /// </summary>
        public const string ItalicTag = "ITALIC";

        /// <summary>
        /// Underline tag.
        /// </summary>
        public const string UnderlineTag = "UNDERLINE";

        /// <summary>
        /// Box tag. Store state of Box property for Field.
        /// </summary>
        public const string BoxTag = "BOX";

        /// <summary>
        /// Measure units tag
        /// </summary>
        public const string MeasureUnitsTag = "UNITS";

        /// <summary>
        /// Barcode HR tag (Human readable)
        /// </summary>
        public const string BarcodeHRTag = "BARCODE_HR";

        /// <summary>
        /// LengthTag tag
        /// </summary>
        public const string LengthTag = "LENGTH";
        /// <summary>
        /// Diameter tag
        /// </summary>
        public const string DiameterTag = "DIAMETER";
        /// <summary>
        /// Width tag
        /// </summary>
        public const string WidthTag = "WIDTH";
        /// <summary>
        /// Distance tag
        /// </summary>
        public const string DistanceTag = "DISTANCE";

        /// <summary>
        /// Port count tag
        /// </summary>
        public const string PortCountTag = "PORT_COUNT";
        /// <summary>
        /// Terminal count tag
        /// </summary>
        public const string TerminalCountTag = "TERMINAL_COUNT";
        /// <summary>
        /// Fuse count tag
        /// </summary>
        public const string FuseCountTag = "FUSE_COUNT";
        /// <summary>
        /// Fuse tag
        /// </summary>
        public const string FuseTag = "FUSE";

        /// <summary>
        /// Multiplier tag
        /// </summary>
        public const string MultiplierTag = "MULTIPLIER";
        /// <summary>
        /// Vertical lines tag
        /// </summary>
        public const string VerticalLinesTag = "VERTICAL_LINES";
        /// <summary>
        /// PrintEmptyModulesTag tag
        /// </summary>
        public const string PrintEmptyModulesTag = "PRINT_EMPTY_MODULES";

        /// <summary>
        /// CenterMarkTag tag
        /// </summary>
        public const string CenterMarkTag = "CENTER_MARK";
        /// <summary>
        /// DiameterMarksTag tag
        /// </summary>
        public const string DiameterMarksTag = "DIAMETER_MARKS";

        /// <summary>
        /// Port tag.Will be used for fiber optic on the next print engine.
        /// </summary>
        public const string PortTag = "PORT";

        /// <summary>
        /// Unlike the other tag names, this one is a mixed-case prefix ending in an underscore, not
        /// a complete upper-case element name.
        /// </summary>
        public const string EditorStatePortTag = "Port_";

        // Values for settings tags.

        /// <summary>
        /// Auto value
        /// </summary>
        public const string SAuto = "auto";

        /// <summary>
        /// Off value
        /// </summary>
        public const string SOff = "off";

        /// <summary>
        /// True value, if some settings need to be indicated as enabled.
        /// </summary>
        public const string STrue = "true";

        /// <summary>
        /// False value, if some settings need to be indicated as disabled.
        /// </summary>
        public const string SFalse = "false";

        /// <summary>
        /// Inch value, if measure units needs to be set to Inch.
        /// </summary>
        public const string SInch = "inch";

        /// <summary>
        /// Mm value, if measure units needs to be set to SI Units.
        /// </summary>
        public const string SMm = "mm";

        /// <summary>
        /// Square value
        /// </summary>
        public const string SSquare = "square";

        /// <summary>
        /// None value
        /// </summary>
        public const string SNone = "none";

        /// <summary>
        /// BIG font value
        /// </summary>
        public const string SFontSizeBIG = "bf";

        /// <summary>
        /// Xxl value, if font size needs to be set to Xxl.
        /// </summary>
        public const string SFontSizeXXL = "xxl";

        /// <summary>
        /// Xl value, if font size needs to be set to Xl
        /// </summary>
        public const string SFontSizeXL = "xl";

        /// <summary>
        /// L value, if font size needs to be set to L.
        /// </summary>
        public const string SFontSizeL = "l";

        /// <summary>
        /// M value, if font size needs to be set to M.
        /// </summary>
        public const string SFontSizeM = "m";

        /// <summary>
        /// S value, if font size needs to be set to S.
        /// </summary>
        public const string SFontSizeS = "s";

        /// <summary>
        /// Xs value, needs to be set to Xs.
        /// </summary>
        public const string SFontSizeXS = "xs";

        /// <summary>
        /// Xxs value, if font size needs to be set to Xxs.
        /// </summary>
        public const string SFontSizeXXS = "xxs";

        /// <summary>
        /// Arial value, if font face needs to be set to Arial.
        /// </summary>
        public const string SFontTypeArial = "arial";

        /// <summary>
        /// ArialNarrow value, if font face needs to be set to ArialNarrow.
        /// </summary>
        public const string SFontTypeArialNarrow = "arial narrow";

        /// <summary>
        /// I2of5 value, if barcode type needs to be set to 12of5.
        /// </summary>
        public const string SBarcodeI2of5 = "i2of5";

        /// <summary>
        /// Ean13 value, if barcode type needs to be set to Ean13.
        /// </summary>
        public const string SBarcodeEan13 = "ean13";

        /// <summary>
        /// Ean8 value, if barcode type needs to be set to Ean8.
        /// </summary>
        public const string SBarcodeEan8 = "ean8";

        /// <summary>
        /// UpcA value, if barcode type needs to be set to UpcA.
        /// </summary>
        public const string SBarcodeUpcA = "upca";

        /// <summary>
        /// UpcE value, if barcode type needs to be set to UpcE.
        /// </summary>
        public const string SBarcodeUpcE = "upce";

        /// <summary>
        /// Code128 value, if barcode type needs to be set to Code128.
        /// </summary>
        public const string SBarcodeCode128 = "code128";

        /// <summary>
        /// Code39 value, if barcode type needs to be set to Code39.
        /// </summary>
        public const string SBarcodeCode39 = "code39";

        /// <summary>
        /// Label namespace
        /// </summary>        
        public const string SLabelNamespace = "urn:instances";

        //
        // Template schema tags
        // 

        /// <summary>
        /// Template namespace
        /// </summary>
        public const string STemplateNamespace = "urn:template";

        /// <summary>
        /// Name tag. Used for node name in model template.
        /// </summary>
        public const string NameTag = "NAME";

        /// <summary>
        /// Tape size
        /// </summary>
        public const string TapeSizeTag = "TAPESIZE";

        ///<summary>
        ///Leader cell tag
        /// </summary>
        public const string LeaderCellTag = "MODELEADER";

        ///<summary>
        ///Trailer cell tag
        /// </summary>
        public const string TrailerCellTag = "MODETRAILER";

        /// <summary>
        /// Cell tag
        /// </summary>
        public const string CellTag = "CELL";

        /// <summary>
        /// Cells tag
        /// </summary>
        public const string CellsTag = "CELLS";

        /// <summary>
        /// Graphics tag
        /// </summary>
        public const string FixedGraphicsTag = "FIXED_GRAPHS";

        /// <summary>
        /// Stamp tag
        /// </summary>
        public const string FixedGraphicTag = "FIXED_GRAPH";

        /// <summary>
        /// Floating graphics tag
        /// </summary>
        public const string FloatGraphicsTag = "FLOAT_GRAPHS";

        /// <summary>
        /// Floating graphic tag
        /// </summary>
        public const string FloatGraphicTag = "FLOAT_GRAPH";

        /// <summary>
        /// Tail graphics tag
        /// </summary>
        public const string TailGraphicsTag = "TAIL_GRAPHS";

        /// <summary>
        /// Tail graphic tag
        /// </summary>
        public const string TailGraphicTag = "TAIL_GRAPH";

        /// <summary>
        /// Image width tag
        /// </summary>
        public const string ImageWidthTag = "IMAGE_WIDTH";

        /// <summary>
        /// Image height tag
        /// </summary>
        public const string ImageHeightTag = "IMAGE_HEIGHT";

        /// <summary>
        /// Image data tag
        /// </summary>
        public const string ImageDataTag = "IMAGE_DATA";

        /// <summary>
        /// Left padding tag
        /// </summary>
        public const string LeftPaddingTag = "LEFT_PADDING";

        /// <summary>
        /// Right padding tag
        /// </summary>
        public const string RightPaddingTag = "RIGHT_PADDING";

        /// <summary>
        /// Top offset tag
        /// </summary>
        public const string TopOffsetTag = "TOP_OFFSET";

        /// <summary>
        /// Text settings tag
        /// </summary>
        public const string TextSettingsTag = "TEXT_SETTING";

        /// <summary>
        /// Available height tag
        /// </summary>
        public const string AvailableHeightTag = "AVAILABLE_HEIGHT";

        /// <summary>
        /// Alignment tag
        /// </summary>
        public const string AlignmentTag = "ALIGNMENT";

        /// <summary>
        /// Size tag
        /// </summary>
        public const string SizeAttr = "size";

        /// <summary>
        /// Repeat attribute
        /// </summary>
        public const string RepeatAttr = "repeat";

        /// <summary>
        /// Alignment left value
        /// </summary>
        public const string SAlignmentLeft = "left";

        /// <summary>
        /// Alignment center value
        /// </summary>
        public const string SAlignmentCenter = "center";

        /// <summary>
        /// Alignment right value
        /// </summary>
        public const string SAlignmentRight = "right";
    }

    /// <summary>
    /// Contains editor tags as described in presentation layer
    /// This is temporary storage, editor is not used anymore
    /// </summary>
    public class EditorTags
    {
        /// <summary>
        /// The editorstate tag
        /// </summary>
        public const string EDITORSTATE = "EditorState";

        /// <summary>
        /// The editor name tag
        /// </summary>
        public const string EDITORNAME = "EditorName";

        /// <summary>
        /// The orientation tag
        /// </summary>
        public const string ORIENTATION = "Orientation";

        /// <summary>
        /// The symmetric label tag
        /// </summary>
        public const string SYMMETRICLABEL = "SymmetricLabel";
    }
}
