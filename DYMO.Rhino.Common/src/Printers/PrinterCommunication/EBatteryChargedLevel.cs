namespace DYMO.Rhino.Common.Printers.PrinterCommunication
{
    /// <summary>
    /// Charge level of a printer battery, as shown by the battery icons. eNotUsed means the level
    /// is not known, for example when the printer has no battery or no communication library.
    /// </summary>
    public enum EBatteryChargedLevel
    {
        eNotUsed,
        eEmpty,
        eCriticallyLow,
        eLow,
        eMedium,
        eHigh
    }
}
