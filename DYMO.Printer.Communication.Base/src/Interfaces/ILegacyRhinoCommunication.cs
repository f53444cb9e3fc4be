#region Includes
using System.Collections.Generic;
using DYMO.Printer.Communication.Base.Enums;
using DYMO.Printer.Communication.Base.Events;
#endregion

namespace DYMO.Printer.Communication.Base.Interfaces;

/// <summary>
/// Defines the communication interface for use with MimasDriver legacy printers.
/// </summary>
public interface ILegacyRhinoCommunication : ICommonCommunication, IPrinterStatus
{
    #region Methods

    /// <summary>
    /// Upload the template mirroring content from PC to printer
    /// </summary>
    void Upload();

    /// <summary>
    /// Download the template mirroring contents from printer to PC
    /// </summary>
    void Download();

    /// <summary>
    /// Gets the device filenames that the printer contains.
    /// </summary>
    IEnumerable<DeviceFile> GetFilenamesOnDevice();

    /// <summary>
    /// Deletes the specified filename from the printer.
    /// </summary>
    /// <param name="filename">The filename.</param>
    void DeleteFile(string filename);

    /// <summary>
    /// Reads the file as text.
    /// </summary>
    /// <param name="filename">The filename.</param>
    string ReadFileAsText(string filename);

    /// <summary>
    /// Reads the file and stores it into the destination path.
    /// </summary>
    /// <param name="sourceFilename">The source filename.</param>
    /// <param name="destFilename">The destination filename.</param>
    void ReadFile(string sourceFilename, string destFilename);
        
    /// <summary>
    /// Writes the given text to a file of the given type on the printer.
    /// </summary>
    void WriteTextToFile(EPrinterFileType fileType, string text, string filename);

    /// <summary>
    /// Writes the specified file into the printer.
    /// </summary>
    /// <param name="fileType">The file type.</param>
    /// <param name="sourceFilename">The source filename.</param>
    /// <param name="destFilename">The destination filename.</param>
    void WriteFile(EPrinterFileType fileType, string sourceFilename, string destFilename);

    /// <summary>
    /// Gets the user symbols XML.
    /// </summary>
    string GetUserSymbols();

    /// <summary>
    /// Sets the user symbols.
    /// </summary>
    /// <param name="symbolsXml">The symbols XML.</param>
    void SetUserSymbols(string symbolsXml);

    /// <summary>
    /// Gets the user library.
    /// </summary>
    string GetUserLibrary();

    /// <summary>
    /// Sets the user library.
    /// </summary>
    /// <param name="libraryXml">The library XML.</param>
    void SetUserLibrary(string libraryXml);

    /// <summary>
    /// Gets the free diskspace.
    /// </summary>
    uint GetFreeDiskSpace();

    /// <summary>
    /// Gets the remaining amount of files that can be added before running out of room.
    /// </summary>
    /// <returns>The remaining amount of files that can be added before running out of room.</returns>
    uint GetRemainingFileCount();

    /// <summary>
    /// Instructs the printer to cut the label at the current cutter mode (cutinterval).
    /// </summary>
    void CutLabel();

    /// <summary>
    /// Sets the cutter mode (cutinterval).
    /// </summary>
    /// <param name="mode">The mode.</param>
    void SetCutterMode(TapeCutMode? mode);
    #endregion

    #region Events

    /// <summary>
    /// Reports progress of long transfers; a handler can cancel through its out parameter.
    /// </summary>
    event RhinoComLibraryProgressChangedHandler ProgressChanged;

    #endregion
}
