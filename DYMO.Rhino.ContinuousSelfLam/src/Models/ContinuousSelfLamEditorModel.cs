using System;

using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.CrossPlatform.Services.ServiceImplementations.EventService;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.DLS.Runtime;
using DYMO.Common;

namespace DYMO.Rhino.ContinuousSelfLam.Models
{
    /// <summary>
    /// Model for the editor,
    /// Contains the <see cref="ContinuousSelfLamEditorState"/>
    /// Creates the <see cref="ILabel"/> for the editor
    /// </summary>
    public class ContinuousSelfLamEditorModel : ObjectLayoutEditorModel<ContinuousSelfLamEditorState>
    {
        #region Private memmbers
        
        private object _editorStatePropertyChangedEventTicket;
        #endregion //Private memmbers   


        /// <summary>
        /// the EditorStatePropertyChangedEvent that is notified when a property with the [EditorState] attribute 
        /// has been changed on the editor state instance
        /// </summary>
        protected EditorStatePropertyChangedEvent EditorStatePropertyChangedEvent
        {
            get;
            set;
        }

        protected ConsumableChangeInitiatedEvent ConsumableChangeInitiatedEvent
        {
            get;
            set;
        }
        #region Protected Methods

        /// <summary>
        /// Subscribe to events published by the application
        /// </summary>
        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();
            EditorStatePropertyChangedEvent = EventAggregator.GetEvent<EditorStatePropertyChangedEvent>();
            _editorStatePropertyChangedEventTicket = EditorStatePropertyChangedEvent.Subscribe(HandleStatePropertyChanged);
        }

        /// <summary>
        /// Unsubscribe from events published by the application
        /// </summary>
        protected override void UnSubscribeToEvents()
        {
            base.UnSubscribeToEvents();
            EditorStatePropertyChangedEvent.Unsubscribe(_editorStatePropertyChangedEventTicket);
        }       

        /// <summary>
        /// Whenever the label length changes on a die-cut tape, it is reset to the tape height, so
        /// die-cut labels keep their fixed length.
        /// </summary>
        private void HandleStatePropertyChanged(EditorStateChanges changes)
        {
            foreach (var prop in changes.ChangedProperties)
            {                
                if (prop == "LabelLength" && ConsumableService.CurrentSKU.IsDieCut)
                {
                    EditorState.LabelLength = ConsumableService.CurrentSKU.Dimensions.Height;
                }
            }            
        }        

        /// <summary>
        /// Called when cassette changed for LabelTypes that support DataRecall mode AutoResize.
        /// </summary>
        /// <param name="cassette">cassette tape</param>
        protected override void HandleCassetteChanged(IConsumable cassette)
        {
            // A null cassette skips all layout work but still raises DisplayOrientation.
            if (cassette != null)
            {
                // Tapes that do not share the continuous self-laminating layout are ignored
                // entirely.
                if (!cassette.LabelLayoutType.ValueInCommon(ELabelLayoutType.ContinuousSelfLamination))
                    return;

                if (EditorState.IsAutoResize)
                {
                    // In auto-resize mode, a cassette whose layout shares nothing with the current
                    // label type leaves the label unchanged.
                    if (!LabelTypeService.CurrentLabelType.LabelLayout.ValueInCommon(cassette.LabelLayoutType))
                        return;

                    DataMapping.UpDateColors(cassette.Colors.ForegroundColor, cassette.Colors.BackgroundColor);
                    OnPropertyChanged("LabelImageSource");
                    // The cast assumes the current label's info is a DieCutLabelInfo, and a
                    // different type throws here.
                    DieCutLabelInfo dcInfo = (DieCutLabelInfo)LabelService.CurrentLabel.Info;
                    // A continuous tape with no custom paper info gets a freshly built label
                    // before the update.
                    if (!cassette.IsDieCut && dcInfo.CustomPaperInfo == null)
                    {
                        InitializeLabel();
                    }
                    // The existing label is updated before the layout so the layout uses the new
                    // length and fit length.
                    LabelService.UpdateLabel(); //Update existing label first for Fit Length and Length 
                    UpdateLabelLayout();
                }
                else
                {
                    base.HandleCassetteChanged(cassette);
                }
            }
            OnPropertyChanged("DisplayOrientation");
        }        

        /// <summary>
        /// Returns the minimal printable length determined by the printable area of the label or inner border.
        /// </summary>
        public override double MinLabelLength
        {
            get
            {
                // Die-cut tapes always use the tape height as the minimum, whatever the resize
                // mode.
                if (ConsumableService.CurrentSKU.IsDieCut)
                {
                    return ConsumableService.CurrentSKU.Dimensions.Height;
                }

                // Auto-resize allows the smallest distance because the label grows with its
                // content.
                double length = EditorState.IsAutoResize ? ObjectLayoutEditorState.MIN_DISTANCE : base.MinLabelLength;
                return length;
            }
        }

        #endregion // Protected Methods

        #region Private Methods
        /// <summary>
        /// Used while switching the label and updates the layout accordingly.
        /// </summary>
        protected override void UpdateLabelLayout()
        {
            // Does nothing until a label exists, so a layout request made before a label is
            // created is ignored.
            if (CurrentLabel == null)
                return;
            base.UpdateLabelLayout();
        }

        #endregion // Private Methods
    }
}
