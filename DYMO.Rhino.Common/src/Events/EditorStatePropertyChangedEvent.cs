/*
 * Declares a Prism aggregator event carrying EditorStateChanges: the full state plus changed
 * property names.
 */
using Microsoft.Practices.Prism.Events;

namespace DYMO.Rhino.Common.Events
{

    public class EditorStatePropertyChangedEvent : CompositePresentationEvent<EditorStateChanges>
    {
    }
}
