/*
 * Label supply states, from NoError down to OutOfTape, plus Jam.
 */
namespace DYMO.Printer.Communication.Base
{
    public enum ELabelStatus
    {
        NoError,
        Low,
        CricticalLow,
        OutOfTape,
        Jam,
        Error,
        Unknown
    }
}
