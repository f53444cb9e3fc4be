/*
 * Kinds of file passed to the legacy WriteFile and WriteTextToFile calls.
 */
namespace DYMO.Printer.Communication.Base
{
    public enum EPrinterFileType
    {
        JobFile,
        ImageFile,
        TemplateFile,
        UpdateFile
    }
}
