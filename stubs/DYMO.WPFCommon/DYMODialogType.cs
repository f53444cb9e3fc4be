// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): kinds of message dialog.
namespace DYMO.WPFCommon
{
    /// <summary>
    /// Kind of message shown by DYMODialogControl (error, warning, question, ...).
    /// </summary>
    public enum DYMODialogType
    {
        Info,
        Question,
        Warning,
        Error,
        ErrorInfo
    }
}
