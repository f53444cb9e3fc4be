/*
 * Leaves every hook empty, so mementos pushed while an undo or redo is running are dropped.
 */
namespace DYMO.Rhino.Services.UndoService
{
  public class UndoStrategy : IStrategy
  {
    public UnDoService Service { private get; set; }

    public void Push(UndoMemento memento)
    {
    }

    public void SuspendStarted()
    {
    }

    public void SuspendCompleted(bool skipLabelChanged)
    {
    }
  }
}
