/*
 * Declares a Prism aggregator event whose payload is a DataTableChanges instance.
 */
using DYMO.Common;
using Microsoft.Practices.Prism.Events;

namespace DYMO.Rhino.Common.Events
{
    public class DataTableChangedEvent : CompositePresentationEvent<DataTableChanges>
    {
    }
}
