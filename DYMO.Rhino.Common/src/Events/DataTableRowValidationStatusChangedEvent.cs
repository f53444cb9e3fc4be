/*
 * Declares a Prism aggregator event whose payload is a list of DataRows.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.Prism.Events;

namespace DYMO.Rhino.Common.Events
{
    public class DataTableRowValidationStatusChangedEvent : CompositePresentationEvent<List<DataRow>>
    {
    }
}
