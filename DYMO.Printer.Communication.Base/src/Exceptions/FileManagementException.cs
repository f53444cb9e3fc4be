#region Includes
using System;
#endregion

namespace DYMO.Printer.Communication.Base.Exceptions;

/// <summary>
/// Exception class for printer file management exceptions.
/// </summary>
public class FileManagementException : PrinterException
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the FileManagementException
    /// class.
    /// </summary>
    public FileManagementException()
    {
    }

    /// <summary>
    /// Initializes a new instance of the FileManagementException
    /// class using the specified error message.
    /// </summary>
    /// <param name="message">The error message.</param>
    public FileManagementException(string message)
        : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the FileManagementException
    /// class using the specified error message and wrapped exception.
    /// </summary>
    /// <param name="message">The error message.</param>
    /// <param name="inner">The wrapped exception.</param>        
    public FileManagementException(string message, Exception inner)
        : base(message, inner)
    {
    }

    #endregion
}
