/*
 * Declares a Prism aggregator event whose payload is an int.
 */
using Microsoft.Practices.Prism.Events;

namespace DYMO.Rhino.Common.Events
{
    public class CurrentMouseOverRowIndexChangedEvent : CompositePresentationEvent<int>
    {
    }
}
