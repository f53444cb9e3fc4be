/*
 * Drives the Materials Management label editor by keeping the label, its layout limits and its
 * template in line with the loaded cassette. It listens on the shared event aggregator for
 * consumable changes and for editor-state property changes. SubscribeToEvents stores a ticket for
 * each subscription and UnSubscribeToEvents hands those tickets back, so subscribing must come
 * first. A cassette change is handled in two steps: HandleCassetteChanging picks the label factory
 * from the incoming cassette, then HandleCassetteChanged refreshes the template and its colors.
 * Die-cut cassettes pin both the editor's label length and the minimum length to the SKU height.
 */
using System;
using DYMO.Common;
using DYMO.CrossPlatform.Services.ServiceImplementations.EventService;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.HelperClasses;
using DYMO.Rhino.MaterialsManagement.Templates;
using DYMO.Rhino.MaterialsManagement.Resources.LocalizationResources;

namespace DYMO.Rhino.MaterialsManagement.Models
{
    public class MaterialsManagementEditorModel : ObjectLayoutEditorModel<MaterialsManagementEditorState>
    {
        #region Private Data Members

        /// <summary>
        /// Subscription tickets returned by Subscribe; they are the only handles
        /// UnSubscribeToEvents has for removing the two handlers.
        /// </summary>
        private object _consumableChangeInitiatedEventEventTicket;
        private object _editorStatePropertyChangedEventTicket;

        #endregion Private Data Members

        #region Events

        protected EditorStatePropertyChangedEvent EditorStatePropertyChangedEvent { get; set; }
        
        protected ConsumableChangeInitiatedEvent ConsumableChangeInitiatedEvent { get; set; }

        #endregion Events

        #region Event Subscribing

        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();

            ConsumableChangeInitiatedEvent = EventAggregator.GetEvent<ConsumableChangeInitiatedEvent>();
            _consumableChangeInitiatedEventEventTicket = ConsumableChangeInitiatedEvent.Subscribe(HandleCassetteChanging);

            EditorStatePropertyChangedEvent = EventAggregator.GetEvent<EditorStatePropertyChangedEvent>();
            _editorStatePropertyChangedEventTicket = EditorStatePropertyChangedEvent.Subscribe(HandleStatePropertyChanged);
        }


        protected override void UnSubscribeToEvents()
        {
            base.UnSubscribeToEvents();
            // Both event properties are assigned only in SubscribeToEvents, so calling this before
            // subscribing would dereference null.
            ConsumableChangeInitiatedEvent.Unsubscribe(_consumableChangeInitiatedEventEventTicket);
            EditorStatePropertyChangedEvent.Unsubscribe(_editorStatePropertyChangedEventTicket);
        }
        #endregion Event Subscribing

        #region Event Handling

        /// <summary>
        /// Reacts only to ShowOutline and LabelLength; any other changed property name passes
        /// through the switch with no effect.
        /// </summary>
        private void HandleStatePropertyChanged(EditorStateChanges changes)
        {
            foreach (string prop in changes.ChangedProperties)
            {
                switch (prop)
                {
                    case "ShowOutline":
                        LabelHelper.OutlineLabel = EditorState.ShowOutline;
                        break;
                    
                    case "LabelLength":
                        // A die-cut SKU has a fixed length, so any edited length is overwritten
                        // with the SKU height, while continuous SKUs keep the edited value.
                        if (ConsumableService.CurrentSKU.IsDieCut) {
                            EditorState.LabelLength = ConsumableService.CurrentSKU.Dimensions.Height;
                        }
                        break;
                }
            }
        }

        protected override void HandleCassetteChanged(IConsumable cassette)
        {
            // A null cassette is ignored and the current template is left as it is.
            if (cassette != null)
            {
                if (!cassette.LabelLayoutType.ValueInCommon(
                        DYMO.Common.ELabelLayoutType.DieCut |
                        DYMO.Common.ELabelLayoutType.Continuous |
                        DYMO.Common.ELabelLayoutType.Card))
                {
                    // If we don't know what the heck the cassette type is, then exit before messing around.
                    return;
                }

                // Reached only for a cassette whose layout type passes the ValueInCommon check
                // against the combined DieCut, Continuous and Card flags.
                TemplateService.UpdateTemplate();
                TemplateService.UpdateColorsAfterCassetteChange();
            }
        }

        protected override void OpenTemplateCreator()
        {
            // The template creator opens as a modal dialog owned by and centered on the
            // application's main window, and ShowDialog blocks until it closes.
            var materialsManagementCreatorWindow = new MaterialsManagementCreatorWindow("Materials Management")
            {
                Owner = System.Windows.Application.Current.MainWindow,
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner
            };

            materialsManagementCreatorWindow.ShowDialog();
        }

        #endregion Event Handling

        #region Helpers

        private void HandleCassetteChanging(IConsumable cassette)
        {
            // The as cast yields null when another label type is current, so this handler expects
            // a MaterialsManagementLabelType to be active.
            var materialsManagement = LabelTypeService.CurrentLabelType as MaterialsManagementLabelType;

            // The factory is chosen from the incoming cassette's IsDieCut flag.
            materialsManagement.SetCurrentLabelFactory(cassette.IsDieCut);
        }

        /// <summary>
        /// Die-cut SKUs return the SKU height; continuous SKUs return MIN_DISTANCE while
        /// auto-resize is on and the base minimum otherwise.
        /// </summary>
        public override double MinLabelLength {
            get {
                if (!ConsumableService.CurrentSKU.IsDieCut) {
                    return EditorState.IsAutoResize ? MaterialsManagementEditorState.MIN_DISTANCE : base.MinLabelLength;
                } 

                return ConsumableService.CurrentSKU.Dimensions.Height;
            }
        }

        protected override void UpdateLabelLayout()
        {
            // Without a current label there is nothing to lay out, so the outline flag is not
            // pushed either.
            if (CurrentLabel == null)
            {
                return;
            }

            // The outline flag is copied onto the label before the base layout step runs.
            LabelService.CurrentLabel.IsOutlined = EditorState.ShowOutline;

            base.UpdateLabelLayout();
        }
        #endregion Helpers
    }
}
