#region Includes
using System;
#endregion

namespace DYMO.Printer.Communication.Base.Exceptions;

/// <summary>
/// Special exception class for printer exceptions with error codes.
/// </summary>
public class PrinterExceptionWithErrorCode : PrinterException
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the PrinterExceptionWithErrorCode class
    /// </summary>
    public PrinterExceptionWithErrorCode()
    {
    }

    /// <summary>
    /// Initializes a new instance of the PrinterExceptionWithErrorCode class
    /// using the specified error message.
    /// </summary>
    /// <param name="message">The error message.</param>
    public PrinterExceptionWithErrorCode(string message)
        : base(message)
    {
    }

    /// <summary>
    /// ErrorCode is only set by this constructor; every other one leaves it at 0, so 0 cannot tell
    /// "no code" apart from a real code 0.
    /// </summary>
    public PrinterExceptionWithErrorCode(string message, int errorCode)
            : base(message)
    {
        ErrorCode = errorCode;
    }

    /// <summary>
    /// Initializes a new instance of the PrinterExceptionWithErrorCode class
    /// using the specified error message and wrapped exception.
    /// </summary>
    /// <param name="message">The error message.</param>
    /// <param name="inner">The wrapped exception.</param>        
    public PrinterExceptionWithErrorCode(string message, Exception inner)
        : base(message, inner)
    {
    }

    #endregion

    /// <summary>
    /// Gets the error code.
    /// </summary>
    public int ErrorCode { get; }
}
