/*
 * Declares the delegate types for print interrupt, status change and progress callbacks.
 */
namespace DYMO.Printer.Communication.Base
{
    public delegate void PrintInterruptHandler(object sender, PrintInterruptEventArgs e);
    public delegate void PrinterStatusChangedHandler(object sender, PrinterStatusEventArgs e);
    /// <summary>
    /// Each handler must assign cancelled before it returns.
    /// </summary>
    public delegate void RhinoComLibraryProgressChangedHandler(int min, int max, int position, out bool cancelled);
}
