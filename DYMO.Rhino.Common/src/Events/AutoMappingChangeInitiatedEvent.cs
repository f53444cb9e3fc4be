/*
 * Declares a Prism aggregator event whose payload is an OldNewValuePair of bool.
 */
using DYMO.Common;
using Microsoft.Practices.Prism.Events;

namespace DYMO.Rhino.Common.Events
{
    public class AutoMappingChangeInitiatedEvent : CompositePresentationEvent<OldNewValuePair<bool>>
    {
    }
}
