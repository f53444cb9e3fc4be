#region Includes
using System;
#endregion

namespace DYMO.Printer.Communication.Base.Exceptions;

/// <summary>
/// Exception class for the out of diskspace exceptions.
/// </summary>
public class OutOfDiskspaceException : FileManagementException
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the OutOfDiskspaceException
    /// class.
    /// </summary>
    public OutOfDiskspaceException()
    {
    }

    /// <summary>
    /// Initializes a new instance of the OutOfDiskspaceException
    /// class using the specified error message.
    /// </summary>
    /// <param name="message">The error message.</param>
    public OutOfDiskspaceException(string message)
        : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the OutOfDiskspaceException
    /// class using the specified error message and wrapped exception.
    /// </summary>
    /// <param name="message">The error message.</param>
    /// <param name="inner">The wrapped exception.</param>        
    public OutOfDiskspaceException(string message, Exception inner)
        : base(message, inner)
    {
    }

    #endregion
}
