/*
 * Holds undo mementos with the newest on top, plus a private redo stack. Push stores a memento
 * unless suspended and discards any redo history. Pop moves the top entry to the redo stack and
 * returns a new memento rebuilt from the newest remaining entry of each type; Redo moves an entry
 * back. After each change UpdateAvailability refreshes the undo and redo flags and publishes the
 * count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DYMO.Common;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Events;
using Microsoft.Practices.ServiceLocation;
using DYMO.WPFCommon.Controls;
using CompositePresentationEvent = Microsoft.Practices.Prism.Events.CompositePresentationEvent<int>;
using IEventAggregator = Microsoft.Practices.Prism.Events.IEventAggregator;

namespace DYMO.Rhino.Services.UndoService
{
  public class UndoMementoStack : Stack<UndoMemento>
  {
    public event SuspendState SuspendStarted;
    public event SuspendState SuspendCompleted;

    private Stack<UndoMemento> _redoStack;
    private bool _undoAvailable;
    private bool _redoAvailable;
    /// <summary>
    /// Clear sets it to false repeatedly until it reads false, which unwinds any nested suspension.
    /// </summary>
    private NestedBool _isSuspended;
    private IDYMOLogging _logger;
    private UnDoCountChangedEvent _countChangedEvent;

    public UndoMementoStack()
    {
      _redoStack = new Stack<UndoMemento>();
      _isSuspended = new NestedBool();
      // The first suspend and the final resume are forwarded as SuspendStarted and
      // SuspendCompleted, which UnDoService passes on to its current strategy.
      _isSuspended.InitialTrueSet += (o, e) =>
        {
          if (SuspendStarted != null)
            SuspendStarted(this, EventArgs.Empty);
        };
      _isSuspended.FinalFalseSet += (o, e) =>
        {
          if (SuspendCompleted != null)
            SuspendCompleted(this, EventArgs.Empty);
        };
    }

    /// <summary>
    /// Resolved through ServiceLocator on first use, so the constructor never touches the locator.
    /// </summary>
    private IDYMOLogging Logger
    {
      get
      {
        if (_logger == null)
          _logger = ServiceLocator.Current.GetInstance<IDYMOLogging>();
        return _logger;
      }
    }

    private UnDoCountChangedEvent UnDoCountChangedEvent
    {
      get
      {
        if (_countChangedEvent == null)
          _countChangedEvent = ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<UnDoCountChangedEvent>();
        return _countChangedEvent;
      }
    }

    private void PublishCountChanged()
    {
      // Only the undo stack's count is published; redo entries are not included.
      UnDoCountChangedEvent.Publish(this.Count);
    }

    /// <summary>
    /// Since we capture the label editor changed coming from the data mapping service as well
    /// we don't want to let the datamapping service puish a label change event causing an undo stack.
    /// </summary>
    public bool IsSuspended
    {
      get
      {
        return _isSuspended.Value;
      }
      set
      {
        _isSuspended.Value = value;
      }
    }

    public UndoMemento CurrentMemento
    {
      get
      {
        if (Count > 0)
          return this.Peek();
        return null;
      }
    }

    #region availability
    public bool UnDoAvailable
    {
      get
      {
        return _undoAvailable;
      }
      private set
      {
        if (value != UnDoAvailable)
          _undoAvailable = value;
      }
    }

    public bool ReDoAvailable
    {
      get
      {
        return _redoAvailable;
      }
      private set
      {
        if (value != ReDoAvailable)
          _redoAvailable = value;
      }
    }
    #endregion

    /// <summary>
    /// Declared with new, so a call made through a Stack&lt;UndoMemento&gt; reference runs the base
    /// Clear and leaves the redo stack and flags unchanged.
    /// </summary>
    public new void Clear()
    {
      base.Clear();
      _redoStack.Clear();
      UpdateAvailability();
      while (_isSuspended.Value)
        _isSuspended.Value = false;
      Logger.Info("Cleared Undo Stack.");
    }

    public void Truncate()
    {
      if (ReDoAvailable)
        _redoStack.Clear();
      UpdateAvailability();
    }

    /// <summary>
    /// While suspended, nothing is stored, yet availability is still refreshed and the count
    /// republished.
    /// </summary>
    public new void Push(UndoMemento memento)
    {
      if (!IsSuspended)
      {
        if (ReDoAvailable)
          this.Truncate();
        base.Push(memento);
        string s = "UndoStack.Push memento type:";
        foreach (EMementoType t in memento.MementoTypes)
          s += t.ToString() + " ";
        Logger.Info(s);
      }
      UpdateAvailability();
    }

    /// <summary>
    /// The stack must not be empty, since base.Pop throws on an empty stack. For each type in the
    /// popped memento, the remaining entries are searched from the top. Example: the top entry A
    /// holds Layout, B holds Mapping and C holds Layout and State; popping A returns a memento
    /// whose Label comes from C. A type found in no remaining entry stays unset.
    /// </summary>
    public new UndoMemento Pop()
    {
      UndoMemento returnMemento = null;
      UndoMemento memento = base.Pop();
      _redoStack.Push(memento);
      returnMemento = new UndoMemento(memento.MementoTypes);
      foreach (EMementoType type in returnMemento.MementoTypes)
      {
        foreach (UndoMemento m in this)
        {
          if (m.HasType(type))
          {
            // The final else covers every other type, in practice State.
            if (type == EMementoType.Data)
              returnMemento.DataTable = m.GetItem(type) as DYMO.Rhino.Common.Data.DataAggregator;
            else if (type == EMementoType.Layout)
              returnMemento.Label = m.GetItem(type) as DYMO.DLS.Runtime.Label;
            else if (type == EMementoType.Mapping)
              returnMemento.DataMapping = m.GetItem(type) as DYMO.WPFCommon.DataSourceClasses.DataMappingListCollection;
            else if (type == EMementoType.Cassette)
              returnMemento.Cassette = m.GetItem(type) as DYMO.DLS.Runtime.IConsumable;
            else
              returnMemento.EditorState = m.GetItem(type) as DYMO.Rhino.Common.EditorBaseClasses.EditorState;
            // Stopping at the first match keeps the newest value for that type.
            break;
          }
        }
      }
      return returnMemento;
    }

    /// <summary>
    /// Needs a non-empty redo stack; unlike Pop, it returns the moved memento itself rather than a
    /// rebuilt one.
    /// </summary>
    public UndoMemento Redo()
    {
      base.Push(_redoStack.Pop());
      return this.Peek();
    }

    public void Merge(UndoMemento memento)
    {
      Peek().Merge(memento);
    }

    /// <summary>
    /// Stack enumeration runs from top to bottom, so the newest memento holding the type is
    /// returned.
    /// </summary>
    public UndoMemento FindLatest(EMementoType mementotype)
    {
      foreach (UndoMemento memento in this)
      {
        if(memento.MementoTypes.Contains(mementotype))
          return memento;
      }
      return null;
    }

    /// <summary>
    /// Based on the count of the stack, updates the menu availability on the undo redo commands.
    /// </summary>
    public void UpdateAvailability()
    {
      // The bottom entry is the baseline that SetBase pushes after a clear, so undo needs at least
      // two entries; with only one, there is nothing earlier to restore.
      UnDoAvailable = this.Count > 1;
      ReDoAvailable = _redoStack.Count > 0;
      PublishCountChanged();
    }

    /// <summary>
    /// The delegate for the suspend state event handler.
    /// </summary>
    public delegate void SuspendState(object sender, EventArgs e);
  }
}
