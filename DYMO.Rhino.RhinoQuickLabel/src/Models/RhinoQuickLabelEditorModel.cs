/*
 * Sets up the quick-label editor model and re-lays out the label through LabelService when the
 * editor state or the cassette changes. The constructor turns off automatic data mapping and makes
 * sure the first text object on the current label has a data mapping. SubscribeToEvents connects
 * HandleStatePropertyChanged to the aggregated state-change event and keeps the ticket, which
 * UnSubscribeToEvents later passes back to release that subscription. Cassette changes are ignored
 * unless the layout is continuous. After the base handling, the label is re-laid out only when its
 * custom paper is missing or its width differs from the tape width.
 */
using System.Linq;
using DYMO.Common;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.CrossPlatform.Services.ServiceImplementations.EventService;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.WPFCommon.DataSourceClasses;

namespace DYMO.Rhino.RhinoQuickLabel.Models
{
    /// <summary>
    /// Editor Model layer which implements the logic for update internal and extarnal services and runtime objects.
    /// </summary>
    public class RhinoQuickLabelEditorModel : AutoLayoutEditorModel<RhinoQuickLabelEditorState>
    {
        #region Private Members

        /// <summary>
        /// Holds the ticket returned by Subscribe. Only the most recent ticket is kept, and it is
        /// the value handed to Unsubscribe.
        /// </summary>
        private object _editorStatePropertyChangedEventTicket;

        #endregion

        #region Protected Properties

        /// <summary>
        /// Events which is used as a trigger for update Label when some EditorState ChangedProperties is not null.
        /// </summary>
        protected EditorStatePropertyChangedEvent EditorStatePropertyChangedEvent { get; set; }

        #endregion

        #region Constructors

        public RhinoQuickLabelEditorModel()
        {
            DataMappingService.AutoMappingOn = false;
            // Only the first TextObject gets a mapping, and a label with no text object adds none.
            // The match on TargetFieldName keeps an existing mapping for that name from being
            // added twice.
            var labelObject = CurrentLabel.LabelObjects.FirstOrDefault(o => o is TextObject);
            if (labelObject != null && !DataMappingService.CurrentDataMapping.Any(dataMapping => dataMapping.TargetFieldName == labelObject.Name))
            {
                DataMappingService.CurrentDataMapping.Add(new DataMapping(labelObject.Name));
            }
        }

        #endregion

        #region Protected Methods >>> Overrides EditorModel

        protected override void UpdateLabelLayout()
        {
            // Layout is handed entirely to LabelService.UpdateLabel, and this class does no layout
            // calculation of its own.
            LabelService.UpdateLabel();
        }

        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();
            EditorStatePropertyChangedEvent = EventAggregator.GetEvent<Common.Events.EditorStatePropertyChangedEvent>();
            _editorStatePropertyChangedEventTicket = EditorStatePropertyChangedEvent.Subscribe(HandleStatePropertyChanged);
        }

	    protected override void UnSubscribeToEvents()
        {
            base.UnSubscribeToEvents();
            EditorStatePropertyChangedEvent.Unsubscribe(_editorStatePropertyChangedEventTicket);
        }

	    protected override void HandleCassetteChanged(IConsumable cassette)
        {   //this label supports only continuous labels
            // A non-continuous cassette returns before base handling, so the base never sees it
            // and the label stays as it was.
            if (!((ELabelLayoutType)cassette.LabelLayoutType).IsContinuous() )
            {
                return;
            }
            base.HandleCassetteChanged(cassette);
            // The cast throws InvalidCastException if the current label info is not
            // ContinuousLabelInfo.
            ContinuousLabelInfo labelInfo = (ContinuousLabelInfo)LabelService.CurrentLabel.Info;
            // For example, a custom width of 128 against a tape width of 64 pixels triggers a
            // re-layout. Equal widths skip it, unless no custom paper is set at all.
            if (labelInfo.CustomPaperInfo == null ||
                (labelInfo.CustomPaperInfo.Width != ConsumableService.RelatedDZSKU.TapeWidthPixels)
                )
            {
                UpdateLabelLayout();
            }
        }

        #endregion

        #region Private Methods >>> Handle triggers

        private void HandleStatePropertyChanged(EditorStateChanges changes)
        {
            // An event that carries an empty ChangedProperties set does not re-lay out the label.
            if (changes.ChangedProperties.Count > 0)
            {
                UpdateLabelLayout();
            }
        }

        #endregion
    }
}
