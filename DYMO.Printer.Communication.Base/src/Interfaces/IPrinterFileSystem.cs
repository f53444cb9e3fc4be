/*
 * Defines file operations on the printer: copying files to and from it, renaming, deleting,
 * listing a directory tree as a DirectoryType, listing log files and reporting free and used disk
 * space in kilobytes.
 */
#region Includes
using System.Collections.Generic;
using DYMO.Printer.Communication.Base.Enums;
using DYMO.Printer.Communication.Base.FileSystem;
#endregion

namespace DYMO.Printer.Communication.Base.Interfaces;

public interface IPrinterFileSystem
{
    string GetFile(string printerFullPath, string destinationFullPath);
    string PutFile(string sourceFullPath, string printerFullPath);
    void RenameFile(string oldFileName, string newFileName);
    void DeleteFile(string printerFullPath);
    DirectoryType GetFiles(string rootFullPath);
    List<string> GetLogFiles();
    void GetDiskSpaceKb(out ulong freeSpace, out ulong usedSpace);
}
