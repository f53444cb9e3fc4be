/*
 * Declares a Prism aggregator event type whose payload is a bool.
 */
using Microsoft.Practices.Prism.Events;

namespace DYMO.Rhino.Common.Events
{
    public class DataMappingBulkChangeEnd : CompositePresentationEvent<bool>
    {
    }
}
