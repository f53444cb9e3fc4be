using Microsoft.Practices.Prism.Events;

namespace DYMO.Rhino.Common.Events
{
    /// <summary>
    /// An event triggered when the selected column is changed in the label editor
    /// </summary>
    public class LabelEditorSelectedColumnChangedEvent : CompositePresentationEvent<string>
    {
    }
}
