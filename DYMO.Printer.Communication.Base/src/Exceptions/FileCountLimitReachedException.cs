#region Includes
using System;
#endregion

namespace DYMO.Printer.Communication.Base.Exceptions;

/// <summary>
/// Exception class for files count limit reached exceptions.
/// </summary>
public class FileCountLimitReachedException : FileManagementException
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the FileCountLimitReachedException
    /// class.
    /// </summary>
    public FileCountLimitReachedException()
    { }

    /// <summary>
    /// Initializes a new instance of the FileCountLimitReachedException
    /// class using the specified error message.
    /// </summary>
    /// <param name="message">The error message.</param>
    public FileCountLimitReachedException(string message) : base(message)
    { }

    /// <summary>
    /// Initializes a new instance of the FileCountLimitReachedException
    /// class using the specified error message and wrapped exception.
    /// </summary>
    /// <param name="message">The error message.</param>
    /// <param name="inner">The wrapped exception.</param>		
    public FileCountLimitReachedException(string message, Exception inner) : base(message, inner)
    { }

    #endregion
}
