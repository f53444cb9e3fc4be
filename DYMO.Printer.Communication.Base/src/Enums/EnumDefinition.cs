#region Includes
#endregion

namespace DYMO.Printer.Communication.Base.Enums;

/// <summary>
/// Describes if the status is high, medium, low, etc.
/// </summary>
public enum EBatteryStatus
{
    /// <summary>
    /// No explicit values are given, so each member's number is its position in the list; inserting
    /// a member shifts every number after it.
    /// </summary>
    High,
    Medium,
    Low,
    CriticallyLow,
    Empty,
    NoBattery,
    Error,
    Unknown
}

/// <summary>
/// Describes if the status is busy, ready or unknown
/// </summary>
public enum EBusyStatus
{
    Ready,
    Busy,
    Unknown
}

/// <summary>
/// Describes the cassette door status.
/// </summary>
public enum ECassetteDoorStatus
{
    Closed,
    Open,
    Error,
    Unknown
}

/// <summary>
/// Describes the cassette memory status.
/// </summary>
public enum ECassetteMemoryStatus
{
    NoError,
    Disabled,
    Error,
    Unknown
}

/// <summary>
/// Describes if the status is present or not present
/// </summary>
public enum ECassettePresence
{
    Yes,
    No,
    New,
    Error,
    Unknown
}

/// <summary>
/// Describes the type of charging status.
/// </summary>
public enum EChargingStatus
{
    Idle,
    Charging,
    Error,
    Unknown,
    NA,
}

/// <summary>
/// Describes the cutter status.
/// </summary>
public enum ECutterStatus
{
    Idle,
    Moving,
    NotPresent,
    Jam,
    Error,
    Unknown
}

/// <summary>
/// Describes the types of devices that exist.
/// </summary>
public enum EDeviceType
{
    Printer,
    PC
}

/// <summary>
/// Describes if the printer has an external power supply or not.
/// </summary>
public enum EExternalPowerSupplyStatus
{
    NoPower,
    Power,
    Error,
    Unknown
}

/// <summary>
/// Describes if there is enough labels, is low, etc.
/// </summary>
public enum ELabelStatus
{
    NoError,
    Low,
    /// <summary>
    /// Spelled as it is; renaming it would break existing references and any code that matches on
    /// the name as text.
    /// </summary>
    CricticalLow,
    OutOfTape,
    Jam,
    Error,
    Unknown
}

/// <summary>
/// Describes the power status.
/// </summary>
public enum EPowerStatus
{
    NoError,
    CriticalError,
    NoPowerToPrint,
    Unknown,
}

/// <summary>
/// Describe the print head temperature.
/// </summary>
public enum EPrintHeadTemperature
{
    NoError,
    Disabled,
    Overheated,
    Error,
    Unknown
}

/// <summary>
/// Describes the issue the printer has stopped to prompt a print interrupt event.
/// </summary>
public enum EPrintInterruptIssue
{
    /// <summary>
    /// Adding or reordering members changes the numbers of the members that follow.
    /// </summary>
    LidOpen,
    NoCartridge,
    CartridgeUnreadable,
    LowOnLabels,
    OutOfLabels,
    LowBattery,
    CriticallyLowBattery,
    LowBatteryCanNotPrint,
    NoCutter,
    CutterJam,
    LabelJam,
    Overheated,
    GenericError,
    PausedToCut,
    CartridgeCompatible,
    CartridgeInCompatible
}

/// <summary>
/// Describes if the print is idle, printing, paused, etc.
/// </summary>
public enum EPrintStatus
{
    Idle,
    Cancelled,
    Printing,
    Paused,
    Finished,
    Error,
    Unknown
}

/// <summary>
/// Describes event types for the printer status event.
/// </summary>
public enum EPrintStatusItem
{
    /// <summary>
    /// Each member names the status enum that a PrinterStatusItem of this kind carries, for example
    /// BatteryStatus with EBatteryStatus.
    /// </summary>
    PowerStatus,
    CassetteDoorStatus,
    CassettePresence,
    PrintHeadTemperature,
    CutterStatus,
    LabelStatus,
    CassetteMemoryStatus,
    PrintStatus,
    ExternalPowerSupplyStatus,
    BatteryStatus,
    ChargingStatus,
    BusyStatus
}

/// <summary>
/// Describe a file type on the device.
/// </summary>
public enum EPrinterFileType
{
    /// <summary>
    /// Only the first member is numbered explicitly; the others follow as 1, 2 and 3.
    /// </summary>
    JobFile = 0,
    ImageFile,
    TemplateFile,
    UpdateFile
}

/// <summary>
/// Describes a template file type.
/// </summary>
public enum ETemplateFileType
{
    JobFile,
    AssetTracking,
    MatManagement,
    PatchPanel
}

/// <summary>
/// Describes tape cut modes.
/// </summary>
public enum TapeCutMode
{
    AutoCut,
    ChainMarks
}
