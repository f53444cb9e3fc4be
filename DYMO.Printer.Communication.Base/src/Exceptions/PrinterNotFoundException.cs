#region Includes
using System;
#endregion

namespace DYMO.Printer.Communication.Base.Exceptions;

/// <summary>
/// Exception class for printer not found exceptions.
/// </summary>
public class PrinterNotFoundException : PrinterException
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the PrinterNotFoundException
    /// class.
    /// </summary>
    public PrinterNotFoundException()
    {
    }

    /// <summary>
    /// Initializes a new instance of the PrinterNotFoundException
    /// class using the specified error message.
    /// </summary>
    /// <param name="message">The error message.</param>
    public PrinterNotFoundException(string message)
        : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the PrinterNotFoundException
    /// class using the specified error message and wrapped exception.
    /// </summary>
    /// <param name="message">The error message.</param>
    /// <param name="inner">The wrapped exception.</param>        
    public PrinterNotFoundException(string message, Exception inner)
        : base(message, inner)
    {
    }

    #endregion
}
