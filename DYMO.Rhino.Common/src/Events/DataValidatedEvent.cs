/*
 * Declares a Prism aggregator event whose payload is a DataValidationResult.
 */
using Microsoft.Practices.Prism.Events;
using DYMO.Rhino.Common.Misc;

namespace DYMO.Rhino.Common.Events
{
    public class DataValidatedEvent : CompositePresentationEvent<DataValidationResult>
    {
    }
}
