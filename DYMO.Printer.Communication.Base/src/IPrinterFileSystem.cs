/*
 * Path-based access to the printer's file system: copying files in both directions, renaming,
 * deleting, listing under a root path, collecting log files and reading free and used space in
 * kilobytes.
 */
using System;
using System.Collections.Generic;

namespace DYMO.Printer.Communication.Base
{
    public interface IPrinterFileSystem
    {
        string GetFile(string printerFullPath, string destinationFullPath);
        string PutFile(string sourceFullPath, string printerFullPath);

        void RenameFile(string oldFileName, string newFileName);
        void DeleteFile(string printerFullPath);

        DYMO.Common.DirectoryType GetFiles(string rootFullPath);
        List<String> GetLogFiles();
        void GetDiskSpaceKB(out UInt64 freeSpace, out UInt64 usedSpace);
    }
}
