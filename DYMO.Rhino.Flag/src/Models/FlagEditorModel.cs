/*
 * Keeps the flag editor's flag length, cable type and cable diameter in the shared editor state,
 * and raises change notifications for them. It moves one handler for per-object edits from the
 * outgoing label to the incoming one, using the label-changing and label-changed events. On each
 * object add, removal, bounds change or label change, that handler calls FlagObjectCopiers to
 * create, delete or reposition the mirrored object. It also reports the label length limits and
 * handles cassette changes for continuous layouts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DYMO.Common;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.CrossPlatform.Services.ServiceImplementations.EventService;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.MetadataHelpers;
using DYMO.Rhino.Common.Settings;
using DYMO.Rhino.Flag.ViewModels;
using DYMO.DLS.Runtime;
using DYMO.WPFCommon.HelperClasses;


namespace DYMO.Rhino.Flag.Models
{
    public class FlagEditorModel: ObjectLayoutEditorModel<FlagEditorState>
    {
        #region Private Property

        protected EditorStatePropertyChangedEvent EditorStatePropertyChangedEvent { get; set; }

        private object _editorStatePropertyChangedEventTicket;
        private object _labelChangingEventTicket;
        private object _labelChangedEventTicket;
        private object _consumableChangedEventTicket;
        /// <summary>
        /// Floor used by the FlagLengthDIPS setter: any smaller value is stored as 84.
        /// </summary>
        private const double MIN_FLAG_LENGTH_DIPS = 84;
        #endregion

        #region Construction

        /// <summary>
        /// The subscription only covers later label switches, so the handler is attached by hand to
        /// the label that is current at construction. This requires CurrentLabel to be non-null
        /// here, because HandleLabelChanged dereferences it.
        /// </summary>
        public FlagEditorModel()
        {
            _labelChangedEventTicket = LabelChangedEvent.Subscribe(HandleLabelChanged, EDYMOEventType.PublisherThread);
            HandleLabelChanged(CurrentLabel);
        }

        #endregion

        #region Labelsize properties

        /// <summary>
        /// In auto-resize mode this returns the fixed floor. Otherwise it uses GetMinimumValue,
        /// which is already at least that floor, and adds the printer's left margin converted to
        /// twips.
        /// </summary>
        public override double MinLabelLength
        {
            get
            {
                double result;
                if (EditorState.IsAutoResize)
                {
                    //we have to comute min during char generation
                    result = FlagEditorState.MIN_FLAGLENGTH;
                }
                else
                {
                    // we have fixed Length
                    // no need to run background task
                    double minLength = GetMinimumValue();
                    result = minLength < FlagEditorState.MIN_FLAGLENGTH ? FlagEditorState.MIN_FLAGLENGTH : minLength + LengthConverters.DipsToTwips(CurrentPrinterMargin.Left);
                }

                return result;
            }
        }

        /// <summary>
        /// Finds the linked object whose right edge is furthest right and adds the consumable's
        /// right margin. The sum is converted from DIPs to twips and clamped to MIN_FLAGLENGTH. For
        /// example, a right edge of 100 and a margin of 5 give DipsToTwips(105). If the label is
        /// not a DieCutLabel or has no linked objects, the result is the floor.
        /// </summary>
        private double GetMinimumValue()
        {
            double minValue = 0;
            var label = LabelService.CurrentLabel as DieCutLabel;
            if (label != null)
            {
                // Sorting by right edge in descending order puts the rightmost object first.
                // FirstOrDefault yields null when the collection is empty.
                DieCutLabel.ObjectInfo current = label.LinkedObjects.OrderByDescending(i => i.Bounds.Right).FirstOrDefault();

                if (current != null)
                {
                    //Have to take into acount the label margins!!!
                    minValue = LengthConverters.DipsToTwips(current.Bounds.Right + ConsumableService.CurrentMargin.Right);
                }
            }

            if (minValue < FlagEditorState.MIN_FLAGLENGTH)
            {
                minValue = FlagEditorState.MIN_FLAGLENGTH;
            }

            return minValue;
        }



        public override double MaxLabelLength
        {
            get
            {

                return FlagEditorState.MAX_FLAGLENGTH;
            }
        }

        private List<CableTypeWrapper> _cableTypes;
        /// <summary>
        /// Built on the first read and cached, so every later read returns the same list instance.
        /// </summary>
        public List<CableTypeWrapper> CableTypes
        {
            get
            {
                return _cableTypes ?? (_cableTypes = CableTypeHelper.CreateCableTypeList());
            }

        }

        public double FlagLengthDIPS
        {
            get
            {
                return EditorState.FlagLengthDIPS;
            }
            set
            {
                // Example: 50 is stored as 84, while 120 is stored unchanged.
                EditorState.FlagLengthDIPS = value < MIN_FLAG_LENGTH_DIPS ? MIN_FLAG_LENGTH_DIPS : value;
                OnPropertyChanged("FlagLengthDIPS");
            }
        }

        public ECableSize CableType
        {
            get
            {
                return EditorState.CableType;
            }
            set
            {
                EditorState.CableType = value;
                OnPropertyChanged("CableType");
            }
        }

        public double CableDiameter
        {
            get
            {
                return EditorState.CableDiameter;
            }
            set
            {
                // Raises no notification itself. HandleStatePropertyChanged raises CableDiameter
                // when the editor-state event lists it.
                EditorState.CableDiameter = value;
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// The event object is kept in a property so that UnSubscribeToEvents can unsubscribe from
        /// the same instance with its ticket. The label-changed subscription is made in the
        /// constructor instead.
        /// </summary>
        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();
            _labelChangingEventTicket = LabelChangingEvent.Subscribe(HandleLabelChanging, EDYMOEventType.PublisherThread);
            EditorStatePropertyChangedEvent = EventAggregator.GetEvent<EditorStatePropertyChangedEvent>();
            _editorStatePropertyChangedEventTicket = EditorStatePropertyChangedEvent.Subscribe(HandleStatePropertyChanged, EDYMOEventType.PublisherThread);
        }

        protected override void UnSubscribeToEvents()
        {
            base.UnSubscribeToEvents();
            LabelChangingEvent.Unsubscribe(_labelChangingEventTicket);
            LabelChangedEvent.Unsubscribe(_labelChangedEventTicket);
            ConsumableChangedEvent.Unsubscribe(_consumableChangedEventTicket);
            EditorStatePropertyChangedEvent.Unsubscribe(_editorStatePropertyChangedEventTicket);

            // Detaches the per-object handler from whichever label is current at teardown.
            CurrentLabel.LabelChanged -= HandleAnyLabelChanged;
        }

        /// <summary>
        /// Translates editor-state property names into this model's notifications. "LabelLength" is
        /// re-raised as FlagLengthDIPS, and ShowOutline is pushed to LabelHelper rather than
        /// raised. Any other name is ignored.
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
                    case "CableType":
                        OnPropertyChanged("CableType");
                        break;
                    case "CableDiameter":
                        OnPropertyChanged("CableDiameter");
                        break;
                    case "LabelLength":
                        OnPropertyChanged("FlagLengthDIPS");
                        break;
                }
            }
        }
        /// <summary>
        /// Removes the handler from the outgoing label so that later edits to it no longer trigger
        /// mirroring. The old label is null when no label was current before.
        /// </summary>
        private void HandleLabelChanging(Label oldLabel)
        {
            if (oldLabel != null)
            {
                oldLabel.LabelChanged -= HandleAnyLabelChanged;
            }
        }

        /// <summary>
        /// Paired with HandleLabelChanging, which removes the handler from the previous label
        /// before this adds it to the new one.
        /// </summary>
        private void HandleLabelChanged(Label label)
        {
            label.LabelChanged += HandleAnyLabelChanged;
        }

        /// <summary>
        /// Null cassettes and non-continuous layouts are ignored. In auto-resize mode, the code
        /// continues only when the current label type's layout shares a value with the cassette's
        /// layout. It then applies the cassette colors, refreshes the image, and re-initializes the
        /// label for a non-die-cut cassette when the label has no custom paper info. Finally it
        /// updates the label and layout. Without auto-resize, the base class handles the change.
        /// </summary>
        protected override void HandleCassetteChanged(IConsumable cassette)
        {
            if (cassette == null) return;
            if (!cassette.LabelLayoutType.IsContinuous()) return;

            if (EditorState.IsAutoResize)
            {
                if (!LabelTypeService.CurrentLabelType.LabelLayout.ValueInCommon(cassette.LabelLayoutType)) return;

                DataMapping.UpDateColors(cassette.Colors.ForegroundColor, cassette.Colors.BackgroundColor);
                OnPropertyChanged("LabelImageSource");
                // The cast throws if the label's Info is not a DieCutLabelInfo.
                var info = (DieCutLabelInfo)LabelService.CurrentLabel.Info;
               
                if(!cassette.IsDieCut && info.CustomPaperInfo == null)
                    InitializeLabel();
                LabelService.UpdateLabel();
                UpdateLabelLayout();
            }
            else
            {
                base.HandleCassetteChanged(cassette);
            }
        }

        /// <summary>
        /// Keeps mirrored objects in step with edits to the current label. It returns at once when
        /// there is no editor state.
        /// </summary>
        private void HandleAnyLabelChanged(object sender, LabelChangedEventArgs e)
        {
            if (EditorState == null)
            {
                return;
            }

            DieCutLabel.ObjectInfo objEventTarget = null;
            // A named target is looked up so that the copiers know which object changed. Objects
            // that carry a linked-object name are skipped entirely. If the lookup throws
            // ArgumentOutOfRangeException, the target stays null and processing continues.
            if (!string.IsNullOrEmpty(e.LabelObjectName))
            {
                try
                {
                    objEventTarget = ((DieCutLabel)CurrentLabel).FindObjectByName(e.LabelObjectName);
                    if (!string.IsNullOrEmpty(objEventTarget.LabelObject.LinkedObjectName))
                    {
                        // This is a lined object changed its place in collection of objects.
                        return;
                    }
                }
                catch (ArgumentOutOfRangeException)
                {
                    // this may happen during label changes 
                }
            }

            try
            {
                // The handler is detached while it edits the label, so its own outline and
                // mirrored-object changes do not re-enter it. The finally block reattaches it even
                // if a copier throws.
                CurrentLabel.LabelChanged -= HandleAnyLabelChanged;
                
                // The outline flag is written only when it differs from the editor state.
                if (CurrentLabel.IsOutlined != EditorState.ShowOutline)
                {
                    CurrentLabel.IsOutlined = EditorState.ShowOutline;
                }

                switch (e.ChangeType)
                {
                    case ELabelChangeType.Add:
                        // The target may be null here when the event had no object name or the
                        // lookup failed.
                        FlagObjectCopiers.CreateMirroredObject(CurrentLabel as DieCutLabel, objEventTarget, EditorState, PrintableArea);
                        break;

                    case ELabelChangeType.Remove:
                        FlagObjectCopiers.DeleteMirroredObject(CurrentLabel as DieCutLabel, e.LabelObjectName);
                        OnPropertyChanged("CurrentLabel");
                        break;
                    case ELabelChangeType.ChangeProperty:
                        // Only bounds changes move the mirror; every other property change is
                        // ignored.
                        if (e.PropertyName == "Bounds")
                        {
                            FlagObjectCopiers.UpdateMirroredObjectBounds(CurrentLabel as DieCutLabel, objEventTarget, EditorState, PrintableArea);
                        }
                        break;

                    case ELabelChangeType.ChangeLabel:
                        FlagObjectCopiers.UpdateObjectBounds(CurrentLabel as DieCutLabel, objEventTarget, EditorState);
                        break;

                }
            }
            finally
            {
                CurrentLabel.LabelChanged += HandleAnyLabelChanged;
            }
        }

        /// <summary>
        /// Returns false for null or empty names and for names listed from index 1 onward. For
        /// example, "TextData" sits at index 1 and yields false, while "Bounds" gives IndexOf -1
        /// and yields true.
        /// </summary>
        protected bool PropertyShouldBeMirrored(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName)) return false;
            bool result = true;
            //List of ignored properties
            var dontMirror = new List<string> { "", "TextData", "DymoTextBlock" };
            if (dontMirror.IndexOf(propertyName) > 0) result = false;
            return result;
        }
        #endregion



        #region Public methods

        /// <summary>
        /// Mirrors a ruler position, in DIPs, across a span equal to the flag length plus the cable
        /// circumference.
        /// </summary>
        public double ConvertRulerChip(double source)
        {
            return FlagObjectCopiers.MirroredXLocation(source, EditorState.FlagLengthDIPS + EditorState.CableCircumferenceDIPS);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Returns when there is no label. Otherwise the outline flag is applied before the base
        /// layout update runs.
        /// </summary>
        protected override void UpdateLabelLayout()
        {
            if (CurrentLabel == null)
            {
                return;
            }

            LabelService.CurrentLabel.IsOutlined = EditorState.ShowOutline;
            base.UpdateLabelLayout();
        }

        #endregion
    }
}
