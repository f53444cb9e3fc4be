using Microsoft.Practices.Prism.Events;

namespace DYMO.Rhino.Common.Events
{
    /// <summary>
    /// An event triggered when the drag type is changed
    /// </summary>
    public class CurrentDragTypeChangedEvent : CompositePresentationEvent<string>
    {
    }
}
