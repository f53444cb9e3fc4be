/*
 * Declares a Prism aggregator event whose payload is a System.Data DataColumn.
 */
using System.Data;
using Microsoft.Practices.Prism.Events;

namespace DYMO.Rhino.Common.Events
{
    public class DataTableColumnChangedEvent : CompositePresentationEvent<DataColumn>
    {
    }
}
