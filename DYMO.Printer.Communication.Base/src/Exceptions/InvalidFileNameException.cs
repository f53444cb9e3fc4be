#region Includes
using System;
#endregion

namespace DYMO.Printer.Communication.Base.Exceptions;

/// <summary>
/// Exception class for invalid file name exceptions.
/// </summary>
public class InvalidFileNameException : FileManagementException
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the InvalidFileNameException
    /// class.
    /// </summary>
    public InvalidFileNameException()
    {
    }

    /// <summary>
    /// Initializes a new instance of the InvalidFileNameException
    /// class using the specified error message.
    /// </summary>
    /// <param name="message">The error message.</param>
    public InvalidFileNameException(string message)
        : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the InvalidFileNameException
    /// class using the specified error message and wrapped exception.
    /// </summary>
    /// <param name="message">The error message.</param>
    /// <param name="inner">The wrapped exception.</param>        
    public InvalidFileNameException(string message, Exception inner)
        : base(message, inner)
    {
    }

    #endregion
}
