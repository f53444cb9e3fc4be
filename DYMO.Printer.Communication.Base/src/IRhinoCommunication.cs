/*
 * The newer printer connection adds path-based file system access and library folder paths to the
 * common and status operations, plus feed and cut control.
 */
using System;

namespace DYMO.Printer.Communication.Base
{
    public interface IRhinoCommunication : ICommonCommunication, IPrinterFileSystem, IPrinterStatus
    {
        string GetJobFileLibraryPath();
        string GetImageLibraryPath();
        string GetTemplateLibraryPath();

        void FeedForward();
        void CutLabel();
        void SetCutterMode(Nullable<DYMO.Common.TapeCutMode> mode);
    }
}
