/*
 * Declares a Prism aggregator event whose payload is an EditorState.
 */
using DYMO.Rhino.Common.EditorBaseClasses;
using Microsoft.Practices.Prism.Events;

namespace DYMO.Rhino.Common.Events
{
    public class EditorStateChangedEvent : CompositePresentationEvent<EditorState>
    {
    }
}
