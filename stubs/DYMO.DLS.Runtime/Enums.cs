// Stand-in for the maker's DYMO.DLS.Runtime label engine: enumerations of the label object model.
namespace DYMO.DLS.Runtime
{
    /// <summary>
    /// Kind of a consumable; NotSet and Cassette are aliases of NoneDefined and LabelCassette.
    /// </summary>
    public enum EConsumableType
    {
        NoneDefined,
        NotSet = NoneDefined,
        LabelCassette,
        Cassette = LabelCassette,
        ECT_SKU,
        DieCut,
        Tape,
        Sheets
    }

    public enum TextFitMode
    {
        None,
        AlwaysFit,
        AutoFit,
        AutoFitText,
        AutoLayout,
        ShrinkToFit,
        Truncate
    }

    public enum TextAlignment
    {
        Left,
        Center,
        Right,
        Justify
    }

    public enum TextVerticalAlignment
    {
        Top,
        Center,
        Bottom
    }

    /// <summary>
    /// How an image fills its bounds; NoScaling is an alias of None.
    /// </summary>
    public enum ScaleMode
    {
        None,
        NoScaling = None,
        Uniform,
        UniformToFill,
        Fill
    }

    public enum ShapeType
    {
        Line,
        Retangle,
        Ellipse
    }

    public enum ShapeStrokeDashPattern
    {
        Solid,
        Dash,
        Dot,
        DashDot
    }

    public enum ImageAlignment
    {
        TopLeft,
        Center,
        BottomRight
    }

    public enum BarcodeType
    {
        CODE_128,
        CODE_39,
        TWO_DIMENSIONAL_QR,
        TWO_DIMENSIONAL_UQR
    }

    public enum LabelLengthMode
    {
        Auto,
        Fixed
    }

    public enum ECassettePlatform
    {
        Rhinoceros
    }

    public enum TapeAlignment
    {
        Left,
        Center,
        Right
    }

    public enum TapeCasetteColor
    {
        White
    }

    /// <summary>
    /// What changed in a label, as told by Label.LabelChanged.
    /// </summary>
    public enum ELabelChangeType
    {
        Add,
        Remove,
        ChangeProperty,
        ChangeLabel
    }

    /// <summary>
    /// What changed in a label's dimensions, as told by Label.DimensionChanged.
    /// </summary>
    public enum DimensionChangeType
    {
        Orientation,
        Length
    }
}
