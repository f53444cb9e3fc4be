using Microsoft.Practices.Prism.Events;

namespace DYMO.Rhino.Common.Events
{
    /// <summary>
    /// To Refresh Recent Folders
    /// </summary>
    public class DataFilePathChangeEvent : CompositePresentationEvent<string>
    {
    }
}
