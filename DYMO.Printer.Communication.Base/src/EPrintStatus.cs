/*
 * Print job states, with Cancelled and Finished as separate outcomes.
 */
namespace DYMO.Printer.Communication.Base
{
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
}
