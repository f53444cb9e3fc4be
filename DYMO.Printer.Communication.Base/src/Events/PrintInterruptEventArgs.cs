#region Includes
using System;
using DYMO.Printer.Communication.Base.Enums;
#endregion

namespace DYMO.Printer.Communication.Base.Events;

/// <summary>
/// Event arguments for print interrupt event.
/// </summary>
public class PrintInterruptEventArgs : EventArgs
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the PrintInterruptEventArgs
    /// class.
    /// </summary>
    /// <param name="printIssue">The issue.</param>
    /// <param name="pageNumberToResume">The page number.</param>
    public PrintInterruptEventArgs(EPrintInterruptIssue printIssue, int pageNumberToResume)
    {
        // PageNumberToResume is the page from which printing continues once the issue is resolved.
        PrintIssue = printIssue;
        PageNumberToResume = pageNumberToResume;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the print issue.
    /// </summary>
    /// <value>The print issue.</value>
    public EPrintInterruptIssue PrintIssue { get; set; }

    /// <summary>
    /// Gets or sets the page number to resume.
    /// </summary>
    /// <value>The page number to resume.</value>
    public int PageNumberToResume { get; set; }

    #endregion
}
