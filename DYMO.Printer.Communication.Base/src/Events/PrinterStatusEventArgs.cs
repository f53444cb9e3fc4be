#region Includes
using System;
using System.Collections.Generic;

#endregion

namespace DYMO.Printer.Communication.Base.Events;

/// <summary>
/// Event arguments for printer status changed events.
/// </summary>
public class PrinterStatusEventArgs : EventArgs
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the PrinterStatusEventArgs 
    /// class.
    /// </summary>
    /// <param name="statuses">The list of printer status events.</param>
    public PrinterStatusEventArgs(List<PrinterStatusItem> statuses)
    {
        // The list is stored as given and not copied, so later changes to it are seen through
        // StatusList.
        StatusList = statuses;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the status list.
    /// </summary>
    /// <value>The status list.</value>
    public List<PrinterStatusItem> StatusList { get; set; }

    #endregion
}
