/*
 * Declares a Prism aggregator event whose payload is a System.Data DataRow.
 */
using System.Data;
using Microsoft.Practices.Prism.Events;

namespace DYMO.Rhino.Common.Events
{
    public class DataTableRowChangedEvent : CompositePresentationEvent<DataRow>
    {
    }
}
