using Microsoft.Practices.Prism.Events;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.WPFCommon.MVVM;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;

namespace DYMO.Rhino.Services
{
    /// <summary>
    /// This service class manages the editor state. At present the editor state is specific to the editor itself
    /// and are properties that would be saved into a .label file. You can be in only one editor state at a time.
    /// The major functions of this service is to allow you to track the changes to editor under the currently 
    /// selected editor. Changes to this state can be done in a bulk fashion with snapshot recording enabled. What
    /// this means to the consumers of this class is that two events are published. The first one let's you know that
    /// a big change is about to occur. You would react to this event by toggling your UI to a read-only state while
    /// the change is occuring. When the change completes another event is published to let consumer know that the
    /// editor state is stable.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IEditorStateService))]
    public class EditorStateService : IEditorStateService
    {
        #region Private Variables
        private EditorState _state;
        private IEventAggregator _aggregator;
        private EditorState _cachedState;
        
        #endregion

        #region MEF Imports
        [Import]
        private IEventAggregator EventAggregator
        {
            get { return _aggregator; }
            set
            {
                _aggregator = value;
                _aggregator.GetEvent<LabelTypeChangedEvent>().Subscribe(CaptureLabelTypeChange);
                EditorStateChangedEvent = _aggregator.GetEvent<EditorStateChangedEvent>();
                EditorStatePropertyChangedEvent = _aggregator.GetEvent<EditorStatePropertyChangedEvent>();
                EditorStateBulkChangeBegin = _aggregator.GetEvent<EditorStateBulkChangeBegin>();
                EditorStateBulkChangeEnd = _aggregator.GetEvent<EditorStateBulkChangeEnd>();
            }
        }
        [Import]
        private IUndoService UndoService { get; set; }
        [Import]
        private IDataMappingService DataMappingService { get; set; }
        private EditorStateChangedEvent EditorStateChangedEvent { get; set; }
        private EditorStatePropertyChangedEvent EditorStatePropertyChangedEvent { get; set; }
        private EditorStateBulkChangeBegin EditorStateBulkChangeBegin { get; set; }
        private EditorStateBulkChangeEnd EditorStateBulkChangeEnd { get; set; }
        #endregion

        #region Private Methods
        private void CaptureLabelTypeChange(ILabelType labelType)
        {
        }

        #endregion

        #region Public Properties and Methods
        public void ReplaceEditorState(EditorState newState)
        {
            ReplaceEditorState(newState, false);
        }

        public void ReplaceEditorState(EditorState newState, bool ignoreCompare)
        {
            // The first state is assigned without comparing, so no property diff is published.
            if (CurrentEditorState == null)
            {
                CurrentEditorState = newState;
                return;
            }
            // A state of a different type replaces the object; the same type is updated in place
            // so existing references stay valid.
            if (newState.GetType().Equals(CurrentEditorState.GetType()))
            {
                List<string> diffs = null;
                if (!newState.EqualWithDetails(CurrentEditorState, out diffs))
                {
                    if (ignoreCompare)
                    {
                        // ignoreCompare only counts once a difference exists; it then copies every
                        // property instead of just the changed ones.
                        diffs = newState.GetPropertyNames();
                    }
                    bool suppressEvents = CurrentEditorState.IsSuppressEventsOnReplace();
                    try
                    {
                        BeginBulkChange(suppressEvents);
                        foreach (var item in diffs)
                        {
                            // for this to work correctly, the new state object should have all the possible property values required
                            this.CurrentEditorState.ResetValue(item, newState);
                        }                        
                    }
                    finally
                    {
                        EndBulkChange(suppressEvents);
                    }
                }
            }
            else
            {
                CurrentEditorState = newState;
            }

        }

        /// <summary>
        /// Tells all subscribers that a block of editor state changes is about to begin.
        /// When events are suppressed, the current state is cached and individual change
        /// notifications are paused until the end of the bulk change.
        /// </summary>
        /// <param name="suppressEvents"></param>
        public void BeginBulkChange(bool suppressEvents)
        {
            if (suppressEvents)
            {
                // Snapshot used by EndBulkChange(true) to publish the net property changes as one
                // event. _state must not be null here.
                _cachedState = (EditorState)this.CurrentEditorState.Clone();
                _state.PropertyChanged -= _state_PropertyChanged;
                _state.PreviewPropertyChanged -= _state_PreviewPropertyChanged;
            }
            EditorStateBulkChangeBegin.Publish(true);
        }

        /// <summary>
        /// This tells the current editor to return to a normal state of reacting and publishing 
        /// individual changes. If you call end too many times it won't hurt anything.
        /// </summary>
        public void EndBulkChange(bool suppressEvents)
        {
            if(suppressEvents)
            {
                // Begin and End must receive the same flag; an unmatched true end subscribes the
                // handlers twice.
                _state.PropertyChanged += _state_PropertyChanged;
                _state.PreviewPropertyChanged += _state_PreviewPropertyChanged;
                List<string> changes;
                if (!CurrentEditorState.EqualWithDetails(_cachedState, out changes))
                {
                    // at the end of the bulk change we determine if anything has actually changed. If it has
                    // we can raise the editor state property changed event and assume that the last change
                    // still captures the state we started out with so no undo events obtain
                    PublishChanges(changes);
                }
            }
            EditorStateBulkChangeEnd.Publish(true);
        }

        public EditorState CurrentEditorState
        {
            get
            {
                return _state;
            }

            set
            {
                // The NullReferenceException catch treats a failed comparison as a difference, so
                // the new state is always installed in that case.
                bool isDifferent = false;
                List<string> changes = null;
                try
                {
                    if (value != null && _state != null)
                    {
                        if (!value.EqualWithDetails(_state, out changes))
                        {
                            isDifferent = true;
                        }
                    }
                    else
                    {
                        isDifferent = true;
                    }

                }
                catch (System.NullReferenceException)
                {
                    // if the _state property is null then the objects cannot be the same
                    isDifferent = true;
                }
                if (isDifferent)
                {
                    try
                    {
                        BeginBulkChange(false);
                        if (_state != null)
                        {
                            // Handlers are removed from the old state so it no longer raises
                            // change events after replacement.
                            _state.PropertyChanged -= _state_PropertyChanged;   // just to be safe we remove these just in case this is not the first time we do this
                            _state.PreviewPropertyChanged -= _state_PreviewPropertyChanged;
                        }
                        _state = value;
                        // Published before the property diff so subscribers first pick up the new
                        // object and then the list of changed names.
                        EditorStateChangedEvent.Publish(_state);
                        if (changes != null)
                        {
                            PublishChanges(changes);
                        }
                        if (_state != null)
                        {
                            // _state should NEVER be null here - but sometimes if the app crashes or stutters this can be null!
                            _state.PropertyChanged += _state_PropertyChanged;
                            _state.PreviewPropertyChanged += _state_PreviewPropertyChanged;
                        }
                    }
                    finally
                    {
                        EndBulkChange(false);
                    }
                }
            }
        }

        private void PublishChanges(List<string> changedProperties)
        {
            EditorStateChanges changes = new EditorStateChanges() { EditorState = _state, ChangedProperties = changedProperties };
            EditorStatePropertyChangedEvent.Publish(changes);
        }

        private void _state_PreviewPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A core-property change opens a bulk change here, and _state_PropertyChanged closes
            // it after publishing. If the change is previewed but never completed, the begin is
            // left unmatched.
            if (this.CurrentEditorState.IsCoreProperty(e.PropertyName))
            {
                // This means the property is a core property - these changes should be blocked during
                // printing to avoid changing the state of the application inadvertently
                BeginBulkChange(false);
            }
        }

        private void _state_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            List<string> changedProperties = new List<string>() 
            { 
                e.PropertyName
            };
            PublishChanges(changedProperties);

            // Closes the bulk change that the preview handler opened for the same core property.
            if (this.CurrentEditorState.IsCoreProperty(e.PropertyName))
            {
                EndBulkChange(false);
            }
        }

        #endregion
    }
}
