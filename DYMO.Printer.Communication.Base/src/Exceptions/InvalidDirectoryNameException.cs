#region Includes
using System;
#endregion

namespace DYMO.Printer.Communication.Base.Exceptions;

/// <summary>
/// Exception class for invalid directory name exceptions.
/// </summary>
public class InvalidDirectoryNameException : FileManagementException
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the InvalidDirectoryNameException
    /// class.
    /// </summary>
    public InvalidDirectoryNameException()
    {
    }

    /// <summary>
    /// Initializes a new instance of the InvalidDirectoryNameException
    /// class using the specified error message.
    /// </summary>
    /// <param name="message">The error message.</param>
    public InvalidDirectoryNameException(string message)
        : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the InvalidDirectoryNameException
    /// class using the specified error message and wrapped exception.
    /// </summary>
    /// <param name="message">The error message.</param>
    /// <param name="inner">The wrapped exception.</param>        
    public InvalidDirectoryNameException(string message, Exception inner)
        : base(message, inner)
    {
    }

    #endregion
}
