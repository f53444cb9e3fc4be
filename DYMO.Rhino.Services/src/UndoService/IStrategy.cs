/*
 * A strategy used with UnDoService: it is given the service, takes pushed mementos, and is
 * notified when a suspend starts and when it completes.
 */
namespace DYMO.Rhino.Services.UndoService
{
    public interface IStrategy
    {
        UnDoService Service { set; }
        void Push(UndoMemento memento);
        void SuspendStarted();
        void SuspendCompleted(bool skipLabelChanged);
    }
}
