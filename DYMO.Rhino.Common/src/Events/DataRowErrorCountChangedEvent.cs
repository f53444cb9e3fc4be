/*
 * Declares a Prism aggregator event whose payload is an int count.
 */
using Microsoft.Practices.Prism.Events;

namespace DYMO.Rhino.Common.Events
{
    public class DataRowErrorCountChangedEvent : CompositePresentationEvent<int>
    {
    }
}
