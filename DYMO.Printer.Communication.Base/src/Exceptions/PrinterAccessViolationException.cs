#region Includes
using System;
#endregion

namespace DYMO.Printer.Communication.Base.Exceptions;

/// <summary>
/// Exception class for the printer access violation exceptions.
/// </summary>
public class PrinterAccessViolationException : FileManagementException
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the PrinterAccessViolationException
    /// class.
    /// </summary>
    public PrinterAccessViolationException()
    {
    }

    /// <summary>
    /// Initializes a new instance of the PrinterAccessViolationException
    /// class using the specified error message.
    /// </summary>
    /// <param name="message">The error message.</param>
    public PrinterAccessViolationException(string message)
        : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the PrinterAccessViolationException
    /// class using the specified error message and wrapped exception.
    /// </summary>
    /// <param name="message">The error message.</param>
    /// <param name="inner">The wrapped exception.</param>        
    public PrinterAccessViolationException(string message, Exception inner)
        : base(message, inner)
    {
    }

    #endregion
}
