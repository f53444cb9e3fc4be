/*
 * Declares a Prism aggregator event that carries a DataMappingChanges payload (mappings plus
 * changes).
 */
using Microsoft.Practices.Prism.Events;

namespace DYMO.Rhino.Common.Events
{
    public class DataMappingChangedEvent : CompositePresentationEvent<DataMappingChanges>
    {
    }
}
