// Stand-in for Prism's logging contract (Microsoft.Practices.Prism.Logging), which no registry serves.
namespace Microsoft.Practices.Prism.Logging
{
    public enum Category
    {
        Debug, Exception, Info, Warn
    }

    public enum Priority
    {
        None, High, Medium, Low
    }

    public interface ILoggerFacade
    {
        void Log(string message, Category category, Priority priority);
    }
}
