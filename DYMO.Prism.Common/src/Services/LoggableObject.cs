/*
 * Enums naming log message categories and priorities; Priority starts with None.
 */
namespace DYMO.Prism.Common.Services
{
    public enum Category
    {
        Debug, Exception, Info, Warn
    }

    public enum Priority
    {
        None, High, Medium, Low
    }
}
