/*
 * Template file kinds: JobFile plus AssetTracking, MatManagement and PatchPanel.
 */
namespace DYMO.Printer.Communication.Base
{
    public enum ETemplateFileType
    {
        JobFile,
        AssetTracking,
        MatManagement,
        PatchPanel
    }
}
