#region Includes
using System;
#endregion

namespace DYMO.Printer.Communication.Base.Exceptions;

/// <summary>
/// Exception class for system file not found exceptions.
/// </summary>
public class FileNotFoundException : FileManagementException
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the FileNotFoundException
    /// class.
    /// </summary>
    public FileNotFoundException()
    {
    }

    /// <summary>
    /// Initializes a new instance of the FileNotFoundException
    /// class using the specified error message.
    /// </summary>
    /// <param name="message">The error message.</param>
    public FileNotFoundException(string message)
        : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the FileNotFoundException
    /// class using the specified error message and wrapped exception.
    /// </summary>
    /// <param name="message">The error message.</param>
    /// <param name="inner">The wrapped exception.</param>        
    public FileNotFoundException(string message, Exception inner)
        : base(message, inner)
    {
    }

    #endregion
}
