/*
 * Declares the delegate signatures used for printer status changes, print interrupts and progress
 * reporting.
 */
#region Includes
using DYMO.Printer.Communication.Base.Events;

#endregion

namespace DYMO.Printer.Communication.Base.Events;

public delegate void PrinterStatusChangedHandler(object sender, PrinterStatusEventArgs e);

public delegate void PrintInterruptHandler(object sender, PrintInterruptEventArgs e);

/// <summary>
/// Because cancelled is an out parameter, every handler must assign it before returning.
/// </summary>
public delegate void RhinoComLibraryProgressChangedHandler(int min, int max, int position, out bool cancelled);
