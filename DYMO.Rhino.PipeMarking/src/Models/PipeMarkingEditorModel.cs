/*
 * Editor model for pipe-marking labels that rebuilds the label layout when the editor state or the
 * inserted cassette changes. On construction it switches off automatic data mapping and makes sure
 * the first text object on the label has a mapping entry. SubscribeToEvents hooks
 * HandleStatePropertyChanged to the editor-state event and keeps the returned ticket, and
 * UnSubscribeToEvents uses that ticket to release the same subscription.
 */
using System.Linq;
using DYMO.CrossPlatform.Common.Interfaces;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.CrossPlatform.Services.ServiceImplementations.EventService;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common;
using DYMO.Common;

namespace DYMO.Rhino.PipeMarking.Models
{
    public class PipeMarkingEditorModel : BaseLabelEditorModel<PipeMarkingEditorState>
    {
        /// <summary>
        /// Ticket returned by Subscribe, needed to remove exactly this handler later.
        /// </summary>
        private object _editorStatePropertyChangedEventTicket;

        protected EditorStatePropertyChangedEvent EditorStatePropertyChangedEvent { get; set; }

        public PipeMarkingEditorModel()
            : base()
        {
            DataMappingService.AutoMappingOn = false;
            var firstLabelObject = CurrentLabel.LabelObjects.FirstOrDefault(o => o is TextObject);
            // A mapping is added only if none already targets that object's name, so existing
            // entries are not duplicated; a label with no text object gets no mapping.
            if (firstLabelObject != null && DataMappingService.CurrentDataMapping.All(dataMapping => dataMapping.TargetFieldName != firstLabelObject.Name))
            {
                this.DataMappingService.CurrentDataMapping.Add(new WPFCommon.DataSourceClasses.DataMapping(firstLabelObject.Name));
            }
        }

        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();

            EditorStatePropertyChangedEvent = EventAggregator.GetEvent<EditorStatePropertyChangedEvent>();
            this._editorStatePropertyChangedEventTicket = EditorStatePropertyChangedEvent.Subscribe(this.HandleStatePropertyChanged);
        }

        protected override void UnSubscribeToEvents()
        {
            base.UnSubscribeToEvents();
            // Relies on SubscribeToEvents having run first; until then the event property is still
            // null.
            EditorStatePropertyChangedEvent.Unsubscribe(this._editorStatePropertyChangedEventTicket);
        }

        protected override void HandleCassetteChanged(IConsumable cassette)
        {
            // Non-continuous cassettes are ignored entirely, base handling included.
            if (!cassette.LabelLayoutType.IsContinuous()) return;

            base.HandleCassetteChanged(cassette);

            if (LabelService.CurrentLabel.Info is ContinuousLabelInfo continuousLabelInfo)
            {
                // The label is re-laid out only when it has no custom paper info or that paper's
                // width differs from the new tape width in pixels.
                if (continuousLabelInfo.CustomPaperInfo == null || continuousLabelInfo.CustomPaperInfo.Width != ConsumableService.RelatedDZSKU.TapeWidthPixels)
                {
                    UpdateLabelLayout();
                }
            }
        }

        private void HandleStatePropertyChanged(EditorStateChanges changes)
        {
            // Any non-empty change set triggers a full re-layout; which properties changed is not
            // inspected.
            if (changes.ChangedProperties.Count > 0)
            {
                UpdateLabelLayout();
            }
        }

        private double GetMinFromStandard()
        {
            // Asks the current configuration for the minimum length for this label width and pipe
            // diameter.
            return EditorState.CurrentLabelConfiguration.GetMinLength(ConsumableService.RelatedDZSKU.LabelWidth, EditorState.PipeDiameter);
        }
    }
}
