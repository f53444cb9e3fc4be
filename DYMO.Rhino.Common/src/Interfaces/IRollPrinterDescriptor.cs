namespace DYMO.Rhino.Common.Interfaces
{
    /// <summary>
    /// Describes a roll label printer for display.
    /// </summary>
    public interface IRollPrinterDescriptor : IPrinterDescriptor
    {
    }
}
