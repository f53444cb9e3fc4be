#region Includes
using System;
#endregion

namespace DYMO.Printer.Communication.Base.Exceptions;

/// <summary>
/// Exception class for printer communication exceptions.
/// </summary>
public class PrinterCommunicationException : PrinterException
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the PrinterCommunicationException
    /// class.
    /// </summary>
    public PrinterCommunicationException()
    {
    }

    /// <summary>
    /// Initializes a new instance of the PrinterCommunicationException
    /// class using the specified error message.
    /// </summary>
    /// <param name="message">The error message.</param>
    public PrinterCommunicationException(string message)
        : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the PrinterCommunicationException
    /// class using the specified error message and wrapped exception.
    /// </summary>
    /// <param name="message">The error message.</param>
    /// <param name="inner">The wrapped exception.</param>        
    public PrinterCommunicationException(string message, Exception inner)
        : base(message, inner)
    {
    }

    #endregion
}
