#region Includes
using System;
#endregion

namespace DYMO.Printer.Communication.Base.Exceptions;

/// <summary>
/// Exception class for directory not found exceptions.
/// </summary>
public class DirectoryNotFoundException : FileManagementException
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the DirectoryNotFoundException
    /// class.
    /// </summary>
    public DirectoryNotFoundException()
    { }

    /// <summary>
    /// Initializes a new instance of the DirectoryNotFoundException
    /// class using the specified error message.
    /// </summary>
    /// <param name="message">The error message.</param>
    public DirectoryNotFoundException(string message) : base(message)
    { }

    /// <summary>
    /// Initializes a new instance of the DirectoryNotFoundException
    /// class using the specified error message and wrapped exception.
    /// </summary>
    /// <param name="message">The error message.</param>
    /// <param name="inner">The wrapped exception.</param>		
    public DirectoryNotFoundException(string message, Exception inner) : base(message, inner)
    { }

    #endregion
}
