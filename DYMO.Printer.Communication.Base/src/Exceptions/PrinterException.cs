#region Includes
using System;
#endregion

namespace DYMO.Printer.Communication.Base.Exceptions;

/// <summary>
/// Exception class for printer related exceptions.
/// </summary>
public class PrinterException : Exception
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the PrinterException class
    /// </summary>
    public PrinterException()
    {
    }

    /// <summary>
    /// Initializes a new instance of the PrinterException class
    /// using the specified error message.
    /// </summary>
    /// <param name="message">The error message.</param>
    public PrinterException(string message)
        : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the PrinterException class
    /// using the specified error message and wrapped exception.
    /// </summary>
    /// <param name="message">The error message.</param>
    /// <param name="inner">The wrapped exception.</param>        
    public PrinterException(string message, Exception inner)
        : base(message, inner)
    {
    }

    #endregion
}
