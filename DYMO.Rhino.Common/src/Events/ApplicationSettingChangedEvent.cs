/*
 * Declares a Prism aggregator event whose payload is a string.
 */
using Microsoft.Practices.Prism.Events;

namespace DYMO.Rhino.Common.Events
{
    public class ApplicationSettingChangedEvent : CompositePresentationEvent<string>
    {
    }
}
