using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.Events;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.WPFCommon.Controls;
using DYMO.WPFCommon.DataSourceClasses;

using CompositePresentationEvent = Microsoft.Practices.Prism.Events.CompositePresentationEvent<string>;
using IEventAggregator = Microsoft.Practices.Prism.Events.IEventAggregator;

namespace DYMO.Rhino.Services.UndoService
{
  [PartCreationPolicy(CreationPolicy.Shared)]
  [Export(typeof(IUndoService))]
  public class UnDoService : IUndoService
  {
        public bool IsEnabled { get; set; }

        public UndoMementoStack _stack;
        private IEventAggregator _aggregator;
    private IEditorStateService _editorStateService;
    private bool _isHomePageOpen = false;
    private IStrategy _strategy;

    [ImportingConstructor]
    public UnDoService()
    {
      IsEnabled = true;
      _stack = new UndoMementoStack();
      _stack.SuspendStarted += _stack_SuspendStarted;
      _stack.SuspendCompleted += _stack_SuspendCompleted;
      SetDefaultStrategy();
    }

    private IStrategy Strategy
    {
      get
      {
        return _strategy;
      }
      set
      {
        _strategy = value;
      }
    }

    private void SetDefaultStrategy()
    {
      Strategy = new PushStrategy() { Service = this };
    }

    void _stack_SuspendCompleted(object sender, EventArgs e)
    {
      // The end of the outermost bulk change lets the strategy record the accumulated change once.
      Strategy.SuspendCompleted(LabelTypeService.CurrentLabelType.IsAutoLayout);
    }

    void _stack_SuspendStarted(object sender, EventArgs e)
    {
      Strategy.SuspendStarted();
    }

    [Import]
    private IEventAggregator EventAggregator
    {
      get
      {
        return _aggregator;
      }
      set
      {
        _aggregator = value;
        _aggregator.GetEvent<LabelEditorChangedEvent>().Subscribe(CaptureLabelEditorChanged);
        _aggregator.GetEvent<LabelTypeChangedEvent>().Subscribe(CaptureLabelTypeChange);
        
        // Bulk Changes
        _aggregator.GetEvent<EditorStateBulkChangeBegin>().Subscribe(CaptureBulkChangeBegin);
        _aggregator.GetEvent<EditorStateBulkChangeEnd>().Subscribe(CaptureBulkChangeEnd);

        _aggregator.GetEvent<DataMappingBulkChangeBegin>().Subscribe(CaptureBulkChangeBegin);
        _aggregator.GetEvent<DataMappingBulkChangeEnd>().Subscribe(CaptureBulkChangeEnd);

        _aggregator.GetEvent<DataServiceBulkChangeBegin>().Subscribe(CaptureBulkChangeBegin);
        _aggregator.GetEvent<DataServiceBulkChangeEnd>().Subscribe(CaptureBulkChangeEnd);
        
        _aggregator.GetEvent<LabelLayoutBulkChangeBegin>().Subscribe(CaptureBulkChangeBegin);
        _aggregator.GetEvent<LabelLayoutBulkChangeEnd>().Subscribe(CaptureBulkChangeEnd);

        _aggregator.GetEvent<ConsumableBulkChangeBeginEvent>().Subscribe(CaptureBulkChangeBegin);
        _aggregator.GetEvent<ConsumableBulkChangeEndEvent>().Subscribe(CaptureBulkChangeEnd);

        _aggregator.GetEvent<JobFileLoadedEvent>().Subscribe(CaptureJobfileLoadedEvent);
        _aggregator.GetEvent<HomePageToggledEvent>().Subscribe(HomePageToggled);
      }
    }

    [Import]
    public IEditorStateService EditorStateService
    {
      get
      {
        return _editorStateService;
      }
      set
      {
        _editorStateService = value;
      }
    }

    [Import]
    public IDataMappingService DataMappingService { get; set; }

    [Import]
    public IDataService DataService { get; set; }

    [Import]
    public ILabelService LabelService { get; set; }

    [Import]
    public ILabelTypeService LabelTypeService { get; set; }

    [Import]
    public ISKUService ConsumableService { get; set; }

    [Import]
    public IDYMOLogging Logger { get; set; }

    #region bulking

    /// <summary>
    /// Suspends capturing undo states while a bulk change is in progress.
    /// </summary>
    /// <param name="bDummy"></param>
    private void CaptureBulkChangeBegin(bool bDummy)
    {
        IsSuspended = true;
    }

    /// <summary>
    /// Resumes capturing undo states when a bulk change has ended.
    /// </summary>
    /// <param name="bDummy"></param>
    private void CaptureBulkChangeEnd(bool bDummy)
    {
        IsSuspended = false;
    }

    #endregion

    private void CaptureLabelTypeChange(ILabelType labelType)
    {
      // A label type change raised inside a bulk change keeps the history.
      if (IsSuspended)
            return;

        InitializeUndoStack();
    }

    private void CaptureJobfileLoadedEvent(bool IsSameEditor)
    {
      InitializeUndoStack();
    }


    private void CaptureLabelEditorChanged(string editorName)
    {
      try
      {
        // The editor change is recorded as a new baseline rather than an ordinary undo step.
        Strategy = new BaseLinePushStrategy()
        {
          Service = this
        };
        Push(new UndoMemento(DataMappingService.CurrentDataMapping));
      }
      finally
      {
        // Restoring the push strategy in finally keeps a failed push from leaving baseline mode
        // active.
        SetDefaultStrategy();
      }
    }

    private void HomePageToggled(bool state)
    {
        _isHomePageOpen = state;
    }
    
    private void InitializeUndoStack()
    {
      // Clearing also ends any pending suspension, so SetBase can record the new baseline.
      _stack.Clear();
      SetBase();
    }

    public void Push(UndoMemento memento)
    {
      if (!IsEnabled)
        return;
      // What a push does depends on the current strategy: normal, baseline, or ignored during undo
      // and redo.
      Strategy.Push(memento);
    }

    public void HandleMemento(UndoMemento memento)
    {
      foreach (EMementoType t in GetUndoOrder(memento))
      {
        switch(t)
        {
          case EMementoType.State:
            EditorStateService.ReplaceEditorState(memento.EditorState);
            break;

          case EMementoType.Layout:

            if(memento.Label is ContinuousLabel)
            {
              if(memento.HasType(EMementoType.Mapping))
              {
                //since the new labels are created by copying the cell structures only the cells are stored in undo
                // we are not storing the mappings for the continuous labels. The mappings are currently stored in a flat list on the Label Level
                //not on the cell level, due to this issue the new created positions are not registered in the datamall list,
                // to compensate this we are redrawing the map list and not calling the map update only on redo undo and also on save as loading
                LabelEditFrameMediator.Instance?.LabelEditFrame?.CurrentDataMaplist?.Clear();
              }


              var currentLabel = LabelService.CurrentLabel as ContinuousLabel;
              //clear existing label
              if (currentLabel != null)
              {
                // For continuous labels the cells are swapped inside the existing label object so
                // references to it stay valid.
                currentLabel.RootCell.Subcells.Clear();

                // The stored label is cloned so later edits cannot change the snapshot.
                foreach (var cell in ((ContinuousLabel)memento.Label.Clone()).RootCell.Subcells)
                {
                  currentLabel.RootCell.SubcellsOrientation = cell.SubcellsOrientation;
                  currentLabel.RootCell.Subcells.Add(cell);
                }

              }
            }
            else
            {
              // Cloned so the snapshot stays unchanged while the restored label is edited.
              LabelService.CurrentLabel = memento.Label.Clone();
            }
            
            break;

          case EMementoType.Data:
            DataService.CurrentDataAggregator = memento.DataTable;
            break;

          case EMementoType.Mapping:
            // Mapping colors are set from the memento's cassette before the mapping is applied.
            if (memento.Cassette != null)
              memento.DataMapping.UpDateColors(memento.Cassette.Colors.ForegroundColor, memento.Cassette.Colors.BackgroundColor);
            //since the new labels are created by copying the cell structures only the mappings are stored in undo. Due to this issue
            //the new created positions are not registered in the datamapping list
            //so we should redraw the labels
            DataMappingService.ReplaceDataMapping(memento.DataMapping, false);

            if (LabelTypeService.CurrentLabelType.IsAutoLayout && LabelEditFrameMediator.Instance != null && LabelEditFrameMediator.Instance.LabelEditFrame != null)
              LabelEditFrameMediator.Instance.LabelEditFrame.CheckWartermarkByMapping();

            break;

          case EMementoType.Cassette:
            ConsumableService.CurrentSKU = memento.Cassette;
            break;

          default:
            // A memento type with no restore rule fails loudly rather than being skipped.
            throw new NotImplementedException();
        }
      }
    }

    /// <summary>
    /// Gets the correct undo order based on the data contained in the memento.
    /// </summary>
    private List<EMementoType> GetUndoOrder(UndoMemento memento)
    {
      List<EMementoType> ret = new List<EMementoType>();
      // The cassette is restored first so that later steps see the restored consumable.
      if (memento.HasType(EMementoType.Cassette))
        ret.Add(EMementoType.Cassette);

      if (memento.HasType(EMementoType.State))
        ret.Add(EMementoType.State);

      // If the data is loaded without a label the EMementoType.Data is called.
      if (memento.HasType(EMementoType.Layout))
        ret.Add(EMementoType.Layout);

      // This has to be done or the HandleMemento will write over the data mapping on an data change.
      // If a data add is done on an autolayout label, the mapping is changed by an event. This will be captured by the
      // undo stack changing the undo memento again. using this order the memento will be pused back onto the redostack
      // after a data change. This will fix the autolayout mapping issue on redo after undo.
      if (memento.HasType(EMementoType.Data))
        ret.Add(EMementoType.Data);

      // Mapping comes last so data and layout restores cannot overwrite the restored mapping.
      if (memento.HasType(EMementoType.Mapping))
        ret.Add(EMementoType.Mapping);

      return ret;
    }

    protected bool IsSuspended
    {
      get
      {
        return _stack.IsSuspended;
      }
      set
      {
        _stack.IsSuspended = value;
      }
    }

    #region menu commands

    /// <summary>
    /// Steps forward one item in the undo memento stack and makes the current editor reflect its state.
    /// </summary>
    public void ReDo()
    {
      using(new WaitCursor())
      {
        try
        {
          // While a memento is applied, the changes it raises must not create new undo entries, so
          // the undo strategy ignores pushes.
          Strategy = new UndoStrategy()
          {
            Service = this
          };
          if (ReDoAvailable)
          {
            HandleMemento(_stack.Redo());
            //this is a hack to make the truss redraw, his should somehow forward to the editor control and let it update.
            _stack.UpdateAvailability();
          }
          else
            throw new ArgumentException("There is no redo available in the stack.");
          Logger.Info(string.Format("UnDoService.Redo stack size:{0}", _stack.Count));
          return;
        }
        finally
        {
          SetDefaultStrategy();
        }
      }
    }

    /// <summary>
    /// Steps back one item in the undo memento stack and makes the current editor reflect its state.
    /// </summary>
    public void UnDo()
    {
      using (new WaitCursor())
      {
        try
        {
          Strategy = new UndoStrategy()
          {
            Service = this
          };
          if (UnDoAvailable)
          {
            HandleMemento(_stack.Pop());
            _stack.UpdateAvailability();

          }
          else
            throw new ArgumentException("There is no undo available in the stack.");
          Logger.Info(string.Format("UnDoService.Undo stack size:{0}", _stack.Count));
          return;
        }
        finally
        {
          SetDefaultStrategy();
        }
      }
    }

    /// <summary>
    /// No undo or redo while the home page is open, whatever the stack holds.
    /// </summary>
    public bool UnDoAvailable { get { return !_isHomePageOpen && _stack.UnDoAvailable; } }

    public bool ReDoAvailable { get { return !_isHomePageOpen && _stack.ReDoAvailable; } }
    #endregion

    public void SetBase()
    {
      try
      {
        Strategy = new BaseLinePushStrategy()
        {
          Service = this
        };
        // The baseline memento holds all five parts, so any later undo can find an earlier value
        // for every type.
        UndoMemento memento = new UndoMemento(EditorStateService.CurrentEditorState, LabelService.CurrentLabel, DataMappingService.CurrentDataMapping, DataService.CurrentDataAggregator, ConsumableService.CurrentSKU);
        Push(memento);
      }
      finally
      {
        SetDefaultStrategy();
      }
    }

    
  }
}
