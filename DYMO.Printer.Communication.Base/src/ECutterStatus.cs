/*
 * Cutter states that keep a missing cutter and a jam apart from Error.
 */
namespace DYMO.Printer.Communication.Base
{
    public enum ECutterStatus
    {
        Idle,
        Moving,
        NotPresent,
        Jam,
        Error,
        Unknown
    }
}
