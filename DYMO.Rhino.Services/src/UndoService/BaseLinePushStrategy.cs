/*
 * Keeps the undo stack holding a single baseline entry: each push clears the service's stack, then
 * pushes either the given base memento or a new full snapshot built from the current editor state,
 * label, mapping, data and consumable.
 */
using DYMO.WPFCommon;

namespace DYMO.Rhino.Services.UndoService
{
    public class BaseLinePushStrategy : IStrategy
    {
        public UnDoService Service { private get; set; }
        
        public void Push(UndoMemento memento)
        {
            Service._stack.Clear();           
            if (!memento.IsBase)
            {
                memento = new UndoMemento(Service.EditorStateService.CurrentEditorState, Service.LabelService.CurrentLabel, Service.DataMappingService.CurrentDataMapping, Service.DataService.CurrentDataAggregator, Service.ConsumableService.CurrentSKU);
            }
            Service._stack.Push(memento);
        }



        public void SuspendStarted()
        {
            //no-op
        }

        public void SuspendCompleted(bool skipLabelChanged)
        {
            //no-op
        }
    }
}
