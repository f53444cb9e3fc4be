// Stand-in for the maker's DYMO.Common library: label-related enumerations shared by the suite.
using System;

namespace DYMO.Common
{
    /// <summary>
    /// Whether the printer cuts the tape after each label of a job.
    /// </summary>
    public enum TapeCutMode
    {
        Cut,
        NoCut
    }

    /// <summary>
    /// Paper orientation; the upper-case names are aliases of the same values.
    /// </summary>
    public enum PaperOrientation
    {
        Portrait = 0,
        Landscape = 1,
        PORTRAIT = Portrait,
        LANDSCAPE = Landscape
    }

    /// <summary>
    /// Tape and label widths. Each value is the nominal width in tenths of a millimetre, so the
    /// values order by width; the other names are aliases of the same width.
    /// </summary>
    public enum ELabelWidth
    {
        Width6mm = 60,
        OneQuarter = Width6mm,
        INCHES_0_23 = Width6mm,
        Width9mm = 90,
        ThreeEighths = Width9mm,
        Size3p8 = Width9mm,
        INCHES_0_35 = Width9mm,
        Width12mm = 120,
        OneHalf = Width12mm,
        Size1p2 = Width12mm,
        Twelve = Width12mm,
        PL12 = Width12mm,
        INCHES_0_47 = Width12mm,
        Width19mm = 190,
        ThreeQuarters = Width19mm,
        Size3p4 = Width19mm,
        INCHES_0_75 = Width19mm,
        Width24mm = 240,
        One = Width24mm,
        Size1p0 = Width24mm,
        TwentyFour = Width24mm,
        INCHES_0_94 = Width24mm,
        ThirtyTwo = 320,
        OneAndAHalf = 380,
        Size1p5 = OneAndAHalf,
        Forty = 400,
        Width41mm = 410,
        OneAndNineSixteenths = Width41mm,
        INCHES_1_29 = Width41mm,
        Width51mm = 510,
        Two = Width51mm,
        Size2p0 = Width51mm,
        Width53mm = 530,
        Width54mm = 540,
        TwoAndEighteenths = Width54mm,
        Width59mm = 590
    }

    /// <summary>
    /// Layouts, combined as flags. A consumable has one kind (Continuous, DieCut,
    /// ELL_RollDieCut, the heat-shrink kinds, ContinuousSelfLamination, SheetLabel, Card...); a
    /// label type's layout is the set of consumable kinds it prints on, so a consumable fits a
    /// type when its kind is among the type's (HasFlag) or shares one with it (ValueInCommon).
    /// </summary>
    [Flags]
    public enum ELabelLayoutType : long
    {
        // Consumable kinds
        Continuous = 1L << 4,
        DieCut = 1L << 5,
        ELL_RollDieCut = 1L << 6,
        FixedLengthCable = 1L << 9,
        HEAT_SHRINK_LABEL = 1L << 10,
        HEAT_SHRINK_ROLLS = 1L << 11,
        ContinuousSelfLamination = 1L << 19,
        SheetLabel = 1L << 20,
        RhinoNewAddress = 1L << 27,
        LabelWriterRhinoScriptAddress = 1L << 28,
        Card = 1L << 30,
        DPD = 1L << 31,
        ARRF5 = 1L << 32,
        BadgeARRF5 = 1L << 33,
        BadgeARRF5NametagPlusSpacing = 1L << 34,

        // Label type layouts: the kinds each prints on
        AutoLayout = Continuous,
        AutoLayoutWithAutoLength = Continuous,
        MultiRow = Continuous,
        ObjectLayout = Continuous | DieCut | ELL_RollDieCut,
        LabelLayoutTypeObjectLayout = ObjectLayout,
        Cable = HEAT_SHRINK_LABEL | HEAT_SHRINK_ROLLS,
        CableWrap = Continuous,
        Horizontal = Continuous,
        Vertical = Continuous,
        VerticalStrip = Continuous,
        Flag = Continuous,
        PaperSplit = Continuous,
        PatchPanel = Continuous,
        DistributionPanel = Continuous,
        HazmatLabels = Continuous,
        CommonLabels = Continuous,
        GenericLabels = ObjectLayout,
        WIFIQRCode = ObjectLayout,
        QUICK = Continuous,
        Rhino = Continuous,
        LabelFlowDocument = Continuous | ELL_RollDieCut
    }

    /// <summary>
    /// Tape widths of the tape printer's font tables.
    /// </summary>
    public enum TapeWidth
    {
        W30030,
        W30031,
        W30032,
        W30033,
        W30034
    }

    /// <summary>
    /// Toolbox entries an editor offers, combined as flags; the other names are aliases.
    /// </summary>
    [Flags]
    public enum ToolBoxItems
    {
        None = 0,
        TextObject = 1,
        Text = TextObject,
        TEXT = TextObject,
        ImageObject = 2,
        Graphics = ImageObject,
        IMAGE = ImageObject,
        BarcodeObject = 4,
        Barcode = BarcodeObject,
        BARCODE = BarcodeObject,
        DateTimeObject = 8,
        Date = DateTimeObject,
        DATE_TIME = DateTimeObject,
        LINE = 16,
        SHAPE = 32
    }

    /// <summary>
    /// Cable sizes. The associated value is a default cable diameter chosen for this stand-in:
    /// millimetres for the named sizes, points for ECable_G (as its caller reads it).
    /// </summary>
    public enum ECableSize
    {
        [AssociatedValue(6.0)]
        Small,

        [AssociatedValue(12.0)]
        Large,

        [AssociatedValue(25.4)]
        LargeUpToOneInch,

        [AssociatedValue(18.0)]
        ECable_G,

        [AssociatedValue(0.0)]
        Custom
    }

    /// <summary>
    /// Rotation of a label object; the Rotate names are aliases of the Degrees names.
    /// </summary>
    public enum WidgetRotation
    {
        Degrees0 = 0,
        Rotate0 = Degrees0,
        Degrees90 = 90,
        Degrees180 = 180,
        Rotate180 = Degrees180,
        Degrees270 = 270
    }
}

namespace DYMO.Common
{
    /// <summary>
    /// How a label type recalls data, combined as flags.
    /// </summary>
    [System.Flags]
    public enum DataRecallLauout
    {
        None = 0,
        Auto = 1 << 0,
        Background = 1 << 1,
        ByFields = 1 << 2,
        Doc = 1 << 3,
        FIXED = 1 << 4,
        Grid = 1 << 5,
        List = 1 << 6,
        MMP = 1 << 7,
        MultiSeries = 1 << 8,
        ObjectLayout = 1 << 9,
        SerialPrintCount = 1 << 10,
        Single = 1 << 11,
        SingleLineText = 1 << 12,
        Tab = 1 << 13,
        UseSchema = 1 << 14
    }
}
