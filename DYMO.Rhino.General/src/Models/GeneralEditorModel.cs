/*
 * Drives the general label editor's reaction to editor-state edits and cartridge changes through
 * event-aggregator subscriptions. When a cartridge change starts, the label factory on the current
 * label type is swapped. Once the change lands, the label is reoriented, reinitialised or
 * refreshed depending on whether the cartridge is die-cut and whether auto-resize is on. The
 * displayed orientation is derived from the stored one and is inverted for cartridges whose
 * default is portrait. For die-cut cartridges the label length stays pinned to the cartridge's
 * height.
 */
using DYMO.Common;
using DYMO.CrossPlatform.Services.ServiceImplementations.EventService;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Events;
using DYMO.WPFCommon.DataSerialization;

namespace DYMO.Rhino.General.Models
{
    /// <summary>
    /// Provides data and business logic for the UI of the `GeneralLabelEditor`.
    /// </summary>
    public class GeneralEditorModel : ObjectLayoutEditorModel<GeneralEditorState>
    {
        /// <summary>
        /// Gets or sets the orientation of the label.
        /// </summary>
        public PaperOrientation DisplayOrientation
        {
            // When the cartridge defaults to portrait, stored and displayed orientation are
            // inverses: a stored Landscape shows as Portrait and any other stored value shows as
            // Landscape. Otherwise the stored value is shown unchanged.
            get
            {
                if (ConsumableService.CurrentSKU.DefaultOrientation == PaperOrientation.Portrait)
                {
                    return EditorState.Orientation == PaperOrientation.Landscape ? PaperOrientation.Portrait : PaperOrientation.Landscape;
                }
                else
                {
                    return EditorState.Orientation;
                }
            }
            // Applies the same inversion as the getter, so with a portrait-default cartridge
            // setting Portrait stores Landscape and reads back as Portrait, and setting Landscape
            // stores Portrait and reads back as Landscape.
            set
            {
                if (ConsumableService.CurrentSKU.DefaultOrientation == PaperOrientation.Portrait)
                    EditorState.Orientation = value == PaperOrientation.Landscape ? PaperOrientation.Portrait : PaperOrientation.Landscape;
                else
                    EditorState.Orientation = value;
            }
        }

        #region properties

        protected EditorStatePropertyChangedEvent EditorStatePropertyChangedEvent { get; set; }

        protected ConsumableChangeInitiatedEvent ConsumableChangeInitiatedEvent { get; set; }

        #endregion properties

        /// <summary>
        /// The tickets returned by Subscribe are kept in fields because UnSubscribeToEvents must
        /// hand the same ticket back to detach each handler.
        /// </summary>
        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();

            ConsumableChangeInitiatedEvent = EventAggregator.GetEvent<ConsumableChangeInitiatedEvent>();
            _consumableChangeInitiatedEventEventTicket = ConsumableChangeInitiatedEvent.Subscribe(HandleCassetteChanging);

            EditorStatePropertyChangedEvent = EventAggregator.GetEvent<EditorStatePropertyChangedEvent>();
            _editorStatePropertyChangedEventTicket = EditorStatePropertyChangedEvent.Subscribe(HandleStatePropertyChanged);
        }

        /// <summary>
        /// Must follow SubscribeToEvents, which is where both event properties and both tickets are
        /// assigned.
        /// </summary>
        protected override void UnSubscribeToEvents()
        {
            base.UnSubscribeToEvents();

            ConsumableChangeInitiatedEvent.Unsubscribe(_consumableChangeInitiatedEventEventTicket);
            EditorStatePropertyChangedEvent.Unsubscribe(_editorStatePropertyChangedEventTicket);
        }

        private object _consumableChangeInitiatedEventEventTicket;
        private object _editorStatePropertyChangedEventTicket;

        /// <summary>
        /// Each changed property name in the batch is handled in turn, and names without a case
        /// here are ignored.
        /// </summary>
        private void HandleStatePropertyChanged(EditorStateChanges changes)
        {
            foreach (var property in changes.ChangedProperties)
            {
                switch (property)
                {
                    case nameof(GeneralEditorState.ShowOutline):
                        LabelHelper.OutlineLabel = EditorState.ShowOutline;
                        break;

                    case nameof(GeneralEditorState.LabelLength):
                        // On a die-cut cartridge the length is fixed, so any edit to LabelLength
                        // is overwritten with the cartridge height.
                        if (ConsumableService.CurrentSKU.IsDieCut)
                        {
                            EditorState.LabelLength = this.ConsumableService.CurrentSKU.Dimensions.Height;
                        }
                        break;

                    // Toggling auto-resize replaces the label factory, fixed-length for die-cut
                    // cartridges and object-layout otherwise, but only when the active label type
                    // is a GeneralLabelType.
                    case nameof(GeneralEditorState.IsAutoResize):
                        if (LabelTypeService.CurrentLabelType is GeneralLabelType labelType)
                            labelType.SetCurrentLabelFactory(ConsumableService.CurrentSKU.IsDieCut);
                        break;

                    // DisplayOrientation has no stored value of its own, so a change to the stored
                    // orientation is relayed as a change to it.
                    case nameof(GeneralEditorState.Orientation):
                        OnPropertyChanged(nameof(DisplayOrientation));
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// A null cassette skips all handling but still raises the final DisplayOrientation
        /// notification. The early returns below skip that notification too.
        /// </summary>
        protected override void HandleCassetteChanged(IConsumable cassette)
        {
            if (cassette != null)
            {
                if (!cassette.LabelLayoutType.ValueInCommon(ELabelLayoutType.CommonLabels | ELabelLayoutType.GenericLabels | ELabelLayoutType.ObjectLayout | ELabelLayoutType.WIFIQRCode))
                    return;

                // Null when the current label's info is not die-cut info; the null-conditional
                // checks below then treat it as having no custom paper.
                DieCutLabelInfo info = LabelService.CurrentLabel.Info as DieCutLabelInfo;

                if (ConsumableService.CurrentSKU.IsDieCut)
                {
                    // For portrait-default die-cut cartridges the stored orientation is flipped:
                    // stored Landscape becomes Portrait, and anything else becomes Landscape.
                    if (ConsumableService.CurrentSKU.DefaultOrientation == PaperOrientation.Portrait)
                        EditorState.Orientation = EditorState.Orientation == PaperOrientation.Landscape ? PaperOrientation.Portrait : PaperOrientation.Landscape;

                    if (info?.CustomPaperInfo != null)
                        InitializeLabel();

                    // Refreshes the label, then the layout, then pins the length to the cartridge
                    // height, matching the die-cut rule in HandleStatePropertyChanged.
                    LabelService.UpdateLabel();
                    UpdateLabelLayout();
                    EditorState.LabelLength = this.ConsumableService.CurrentSKU.Dimensions.Height;
                }
                else
                {
                    // With auto-resize on, the label keeps its own layout but adopts the new
                    // cartridge's colours and paper.
                    if (EditorState.IsAutoResize)
                    {
                        // Stops here when the current label type's layouts share nothing with the
                        // cartridge's.
                        if (!LabelTypeService.CurrentLabelType.LabelLayout.ValueInCommon(cassette.LabelLayoutType))
                            return;

                        //Handle new colors
                        DataMapping.UpDateColors(cassette.Colors.ForegroundColor, cassette.Colors.BackgroundColor);
                        OnPropertyChanged(nameof(LabelImageSource));

                        //reset custom papersize
                        if (!cassette.IsDieCut)
                        {
                            if (info?.CustomPaperInfo == null)
                                InitializeLabel();
                        }

                        LabelService.UpdateLabel();
                        UpdateLabelLayout();
                    }
                    else
                    {
                        //Set original cassete settings
                        base.HandleCassetteChanged(cassette);
                    }
                }
            }
            OnPropertyChanged(nameof(DisplayOrientation));
        }

        /// <summary>
        /// Takes the die-cut flag from the incoming cassette rather than from CurrentSKU, which
        /// Create and Update on the label type read instead.
        /// </summary>
        private void HandleCassetteChanging(IConsumable cassette)
        {
            if (LabelTypeService.CurrentLabelType is GeneralLabelType labelType)
                labelType.SetCurrentLabelFactory(cassette.IsDieCut);
        }

        /// <summary>
        /// Die-cut cartridges give their height, so the minimum equals the fixed length; continuous
        /// cartridges give MIN_DISTANCE with auto-resize on, or the base minimum with it off.
        /// </summary>
        public override double MinLabelLength
        {
            get
            {
                var result = 0.0;
                if (ConsumableService.CurrentSKU.IsDieCut)
                {
                    result = this.ConsumableService.CurrentSKU.Dimensions.Height;
                }
                else
                {
                    result = EditorState.IsAutoResize ? ObjectLayoutEditorState.MIN_DISTANCE : base.MinLabelLength;
                }
                return result;
            }
        }

        /// <summary>
        /// Each layout update re-syncs the label's outline flag from ShowOutline, so the flag
        /// survives the layout refreshes done on cartridge changes.
        /// </summary>
        protected override void UpdateLabelLayout()
        {
            if (CurrentLabel == null)
                return;

            LabelService.CurrentLabel.IsOutlined = EditorState.ShowOutline;

            base.UpdateLabelLayout();
        }
    }
}
