/*
 * Keeps the Quick label editor's layout in step with its state and cassette. The constructor
 * switches data mapping to manual and makes sure the label's first text object has a mapping.
 * After SubscribeToEvents, any non-empty editor state change triggers a re-layout. A cassette
 * change triggers one only for continuous tape whose width no longer matches the label's custom
 * paper. Every re-layout goes through UpdateLabelLayout, which asks the label service to rebuild
 * the label.
 */
using System;
using System.Linq;
using DYMO.Common;
using DYMO.CrossPlatform.Services.ServiceImplementations.EventService;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.WPFCommon.DataSourceClasses;

namespace DYMO.Rhino.QuickLabel.Models
{
    public class QuickLabelEditorModel : AutoLayoutEditorModel<QuickLabelEditorState>
    {
        #region Fields

        /// <summary>
        /// Token returned by Subscribe. It is the only handle UnSubscribeToEvents has to remove the
        /// handler, so unsubscribing needs SubscribeToEvents to have run first.
        /// </summary>
        private object _editorStatePropertyChangedEventTicket;

        #endregion Fields

        #region Properties

        protected EditorStatePropertyChangedEvent EditorStatePropertyChangedEvent { get; set; }

        #endregion Properties

        public QuickLabelEditorModel()
        {
            {
                //Allow manual mode
                DataMappingService.AutoMappingOn = false;

                var labelObject = CurrentLabel.LabelObjects.FirstOrDefault(o => o is TextObject);

                if (labelObject != null)
                {
                    // A mapping is added only when none already targets this object's name, so the
                    // same field is never mapped twice. With no text object on the label, nothing
                    // is added.
                    if (DataMappingService.CurrentDataMapping.All(dataMapping => dataMapping.TargetFieldName != labelObject.Name))
                    {
                        DataMappingService.CurrentDataMapping.Add(new DataMapping(labelObject.Name));
                    }
                }
            }

        }

        #region Methods

        protected override void UpdateLabelLayout()
        {
            LabelService.UpdateLabel();
        }

        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();
            EditorStatePropertyChangedEvent = EventAggregator.GetEvent<EditorStatePropertyChangedEvent>();
            _editorStatePropertyChangedEventTicket = EditorStatePropertyChangedEvent.Subscribe(HandleStatePropertyChanged);
        }

        protected override void UnSubscribeToEvents()
        {
            base.UnSubscribeToEvents();
            EditorStatePropertyChangedEvent.Unsubscribe(_editorStatePropertyChangedEventTicket);
        }

        protected override void HandleCassetteChanged(IConsumable cassette)
        {
            // Non-continuous cassettes are ignored entirely, and the base handling is skipped too.
            if (!cassette.LabelLayoutType.IsContinuous())
            {
                return;
            }
            base.HandleCassetteChanged(cassette);

            if (LabelService.CurrentLabel.Info is ContinuousLabelInfo labelInfo)
            {
                // A missing custom paper, or one whose width differs from the tape width in
                // pixels, forces a re-layout. Equal widths leave the label as it is.
                if (labelInfo.CustomPaperInfo == null || labelInfo.CustomPaperInfo.Width != ConsumableService.RelatedDZSKU.TapeWidthPixels)
                {
                    UpdateLabelLayout();
                }
            }
        }

        private void HandleStatePropertyChanged(EditorStateChanges changes)
        {
            // Change sets with no changed properties are ignored.
            if (changes.ChangedProperties.Count > 0)
            {
                UpdateLabelLayout();
            }
        }


        #endregion Methods
    }
}
