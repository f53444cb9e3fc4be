/*
 * Holds enumerations shared by the editor, printing and job file code. Some of them are bit sets
 * meant to be combined. The print quality and printing group values carry localized descriptions,
 * looked up in the PrintOptionsLoc resources by key.
 */
using System;

using DYMO.Common;
using DYMO.Rhino.Common.Resources.Localization;

namespace DYMO.Rhino.Common.Enums
{
    public enum EConsumableStrategyType
    {
        Preview,
        Standard,
    }

    public enum EDisplayType
    {
        String,
        Thumbnail,
    }

    public enum EJobFileConversionType
    {
        /// <summary>
        /// The values are distinct powers of two, so IJobFileConverter.Transform can get several at
        /// once and test each bit; for example, SwapToSheet | DataRowReduction = 5.
        /// </summary>
        SwapToSheet = 1,
        SwapToCassette = 2,
        DataRowReduction = 4,
    }

    public enum ELabelTypeGroup
    {
        Generic,
        Wraps,
        Panels,
        Breakers,
        Management,
        Safety,
    }

    /// <summary>
    /// With [Flags], FreeForm | Linear = 0x03 is a valid value that holds both layouts.
    /// </summary>
    [Flags]
    public enum EObjectLayoutType
    {
        FreeForm = 0x01,
        Linear = 0x02,
    }

    [Flags]
    public enum EOfficePrinterStatus
    {
        /// <summary>
        /// OK is zero and means that no bit is set, so HasFlag(OK) is true for every value; test
        /// for OK by equality. The other members are single bits, so Error | NoContact = 0x0201.
        /// </summary>
        OK = 0x0000,
        Error = 0x0001,
        Degraded = 0x0002,
        Unknown = 0x0004,
        PredFail = 0x0008,
        Starting = 0x0010,
        Stopping = 0x0020,
        Service = 0x0040,
        Stressed = 0x0080,
        NonRecover = 0x0100,
        NoContact = 0x0200,
        LostComm = 0x0400,
    }

    public enum EPrintQualityOption
    {
        /// <summary>
        /// Each LocalizedDescription names PrintOptionsLoc and a resource key equal to the member
        /// name, and the display text comes from that key.
        /// </summary>
        [LocalizedDescription(typeof(PrintOptionsLoc), "HighSpeed")]
        HighSpeed,

        [LocalizedDescription(typeof(PrintOptionsLoc), "HighQuality")]
        HighQuality,

        [LocalizedDescription(typeof(PrintOptionsLoc), "Auto")]
        Auto
    }

    /// <summary>
    /// The groups the printers are listed in, each with its localized name.
    /// </summary>
    public enum EPrintingGroup
    {
        [LocalizedDescription(typeof(PrintOptionsLoc), "XlsPrinter")]
        XlsPrinter,

        [LocalizedDescription(typeof(PrintOptionsLoc), "LabelWriter4XL")]
        LabelWriter4XL,

        [LocalizedDescription(typeof(PrintOptionsLoc), "RhinoPrinter")]
        RhinoPrinter,

        [LocalizedDescription(typeof(PrintOptionsLoc), "OfficePrinter")]
        OfficePrinter
    }

    /// <summary>
    /// The kinds of printer that a printing strategy serves.
    /// </summary>
    public enum EPrintingStrategyMethod
    {
        XTL
    }

    public enum EPrinterMismatchType
    {
        Sheet,
        Cartridge,
        Roll,
        Jobfile, 
        SwapToCartridge,
        SwapToSheet,
    }

    public enum ETapeWidth
    {
        /// <summary>
        /// Members get ordinals 0 to 6 in declared order, which here runs from narrowest to widest.
        /// </summary>
        QuarterInch,
        HalfInch,
        ThreeQuarterInch,
        OneInch,
        TwoInch,
        FourInch,
        EightInch,
    }

    public enum ETemplateType
    {
        EditorState,
        Layout,
        None
    }
}
