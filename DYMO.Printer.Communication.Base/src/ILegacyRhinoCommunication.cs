/*
 * The older printer connection, which combines the common and status operations with a flat file
 * store addressed by filename, symbol and library XML exchange, free space and file count queries,
 * and cutting. Long transfers report through ProgressChanged.
 */
using System;
using System.Collections.Generic;

namespace DYMO.Printer.Communication.Base
{
    public interface ILegacyRhinoCommunication : ICommonCommunication, IPrinterStatus
    {
        void Upload();
        void Download();

        IEnumerable<DeviceFile> GetFilenamesOnDevice();
        void DeleteFile(string filename);

        string ReadFileAsText(string filename);
        void ReadFile(string sourceFilename, string destFilename);


        void WriteTextToFile(EPrinterFileType fileType, string text, string filename);
        void WriteFile(EPrinterFileType fileType, string sourceFilename, string destFilename);

        string GetUserSymbols();
        void SetUserSymbols(string symbolsXML);

        string GetUserLibrary();
        void SetUserLibrary(string libraryXML);

        UInt32 GetFreeDiskSpace();
        UInt32 GetRemainingFileCount();

        void CutLabel();
        void SetCutterMode(Nullable<DYMO.Common.TapeCutMode> mode);

        /// <summary>
        /// Subscribers pass back their cancel decision through the handler's out parameter.
        /// </summary>
        event RhinoComLibraryProgressChangedHandler ProgressChanged;
    }
}
