#region Includes
using DYMO.Printer.Communication.Base.Enums;
using DYMO.Printer.Communication.Base.FileSystem;

#endregion

namespace DYMO.Printer.Communication.Base.Interfaces;

/// <summary>
/// Defines the interface for the communication between the host PC and the device
/// </summary>
public interface IRhinoCommunication : 
    ICommonCommunication, IPrinterFileSystem, IPrinterStatus
{
    /// <summary>
    /// Gets the root directory string that this communication object
    /// is supposed to observe.
    /// </summary>
    string GetJobFileLibraryPath();

    /// <summary>
    /// Gets the image library path.
    /// </summary>
    string GetImageLibraryPath();

    /// <summary>
    /// Gets the template library path.
    /// </summary>
    string GetTemplateLibraryPath();
        
    /// <summary>
    /// Issues a label feed without cutting of the label.
    /// </summary>
    /// <remarks>This method is not meant to be used instead of cutLabel() and only makes sense to be used when the printer is on external power.</remarks>
    void FeedForward();
        
    /// <summary>
    /// Instructs the printer to cut the label at the current cutting interval.
    /// </summary>
    void CutLabel();
    
        
    /// <summary>
    /// Sets the cutting mode.
    /// </summary>
    /// <param name="mode">The cutting mode.</param>
    void SetCutterMode(TapeCutMode? mode);

}
