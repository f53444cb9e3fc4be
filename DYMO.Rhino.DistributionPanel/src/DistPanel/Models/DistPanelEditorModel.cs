/*
 * Keeps the distribution-panel data table and label layout in step with editor-state changes. The
 * constructor sizes the data table from the current connector count. SubscribeToEvents attaches
 * three aggregator events and keeps their tickets so UnSubscribeToEvents can detach the same
 * handlers; the event properties are null until SubscribeToEvents runs, so UnSubscribeToEvents
 * must come after it. The bulk-change begin and end events toggle a flag that is exposed as a
 * notifying property. The property-change handler picks which layout refresh to run for each
 * changed core property.
 */
using DYMO.Common;
using DYMO.CrossPlatform.Services.ServiceImplementations.EventService;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.DistributionPanel;

namespace DYMO.Rhino.DistPanel.Models
{
    public class DistPanelEditorModel : AutoLayoutEditorModel<DistPanelEditorState>
    {
        public DistPanelEditorModel()
        {
            // Sizes the data table from the connector count before any change event arrives, so
            // the table and the state agree from the start.
            DataService.UpdateDataTableStructure(EditorState.NumberOfConnectors);
            EditorState.SymmetricLabel = false;
        }

        private object _editorStatePropertyChangedEventTicket;
        protected EditorStatePropertyChangedEvent EditorStatePropertyChangedEvent { get; set; }
        protected EditorStateBulkChangeBegin EditorStateBulkChangeBegin { get; set; }
        protected EditorStateBulkChangeEnd EditorStateBulkChangeEnd { get; set; }
        private object _editorStateBulkChangeBeginTicket;
        private object _editorStateBulkChangeEndTicket;

        private bool _bulkChangeInProcess = false;    //  True while we are processing a state bulk change

        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();

            EditorStatePropertyChangedEvent = EventAggregator.GetEvent<EditorStatePropertyChangedEvent>();
            _editorStatePropertyChangedEventTicket = EditorStatePropertyChangedEvent.Subscribe(HandleStatePropertyChanged);

            EditorStateBulkChangeEnd = EventAggregator.GetEvent<EditorStateBulkChangeEnd>();
            _editorStateBulkChangeEndTicket = EditorStateBulkChangeEnd.Subscribe(HandleStateBulkChangeEnd);

            EditorStateBulkChangeBegin = EventAggregator.GetEvent<EditorStateBulkChangeBegin>();
            _editorStateBulkChangeBeginTicket = EditorStateBulkChangeBegin.Subscribe(HandleStateBulkChangeBegin);
        }

        protected override void UnSubscribeToEvents()
        {
            base.UnSubscribeToEvents();

            EditorStatePropertyChangedEvent.Unsubscribe(_editorStatePropertyChangedEventTicket);
            EditorStateBulkChangeEnd.Unsubscribe(_editorStateBulkChangeEndTicket);
            EditorStateBulkChangeBegin.Unsubscribe(_editorStateBulkChangeBeginTicket);
        }

        private void HandleStateBulkChangeBegin(bool bValue)
        {
            // The event payload is ignored: a begin event always sets the flag, whatever value it
            // carries.
            StateBulkChangeInProcess = true;
        }

        private void HandleStateBulkChangeEnd(bool bValue)
        {
            StateBulkChangeInProcess = false;
        }

        public bool StateBulkChangeInProcess
        {
            get
            {
                return _bulkChangeInProcess;
            }
            set
            {
                _bulkChangeInProcess = value;
                // Raising the notification lets bound views react while a bulk change is open or
                // closed.
                OnPropertyChanged("StateBulkChangeInProcess");
            }
        }

        protected override void HandleCassetteChanged(IConsumable cassette)
        {
            // A cassette whose layout is not continuous is ignored completely: the base handling
            // is skipped and no CurrentLabel notification is raised.
            if (!cassette.LabelLayoutType.IsContinuous())
            {
                return;
            }

            base.HandleCassetteChanged(cassette);
            OnPropertyChanged("CurrentLabel");
        }

        /// <summary>
        /// Each changed name in the batch is handled on its own, and non-core properties are
        /// skipped. NumberOfConnectors resizes the table, rebuilds the layout and then also reaches
        /// UpdateAutoLayoutLabel, because it is not in the list that continues. The four geometry
        /// properties use the no-auto-map layout only. Any other core property gets the auto-layout
        /// update alone. For example, the batch {NumberOfConnectors, Separators} gives resize,
        /// layout, notify and auto-layout, then no-auto-map layout and notify.
        /// </summary>
        private void HandleStatePropertyChanged(EditorStateChanges changes)
        {
            foreach (var changedProperty in changes.ChangedProperties)
            {
                if (EditorState.IsCoreProperty(changedProperty))
                {
                    if (changedProperty == "NumberOfConnectors")
                    {
                        // The table is resized before the layout is rebuilt, so the new layout is
                        // built against the new connector count.
                        DataService.UpdateDataTableStructure(EditorState.NumberOfConnectors);
                        UpdateLabelLayout();
                        OnPropertyChanged("CurrentLabel");
                    }

                    if (changedProperty == "CenterToCenterDistance" ||
                         changedProperty == "Separators" ||
                         changedProperty == "OutlineLabel" ||
                         changedProperty == "GroupDistance")
                    {
                        UpdateLabelLayoutNoAutoMap();
                        OnPropertyChanged("CurrentLabel");
                        // This moves on to the next changed property in the same batch, skipping
                        // the full auto-layout update below.
                        continue;
                    }

                    // Also reached after a NumberOfConnectors change, since that branch does not
                    // continue.
                    UpdateAutoLayoutLabel();
                }
            }
        }
    }
}
