/*
 * Editor model for labels whose objects are laid out along a length. It holds the allowed label
 * length range, the symmetric flag and a cassette-change balloon flag, and it keeps the current
 * label in step with events. When the label is replaced, the DimensionChanged handler moves from
 * the old label to the new one. An orientation change rebuilds the label. Cassette, editor state
 * and layout events lead to UpdateLabel or UpdateLabelLayout, which raise CurrentLabel so view
 * models refresh their derived values. UnSubscribeToEvents releases every handler added in
 * PreLabelInitialization and SubscribeToEvents.
 */
using System;
using System.Linq;

using DYMO.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Events;
using DYMO.WPFCommon.MVVM;

namespace DYMO.Rhino.Common.EditorBaseClasses
{
    public class ObjectLayoutEditorModel<T> : BaseLabelEditorModel<T> where T: ObjectLayoutEditorState, new()
    {
        private bool _showCassetteChangeHelpBallon = false;

        public bool ShowCassetteChangeHelpBallon
        {
            get { return _showCassetteChangeHelpBallon; }
            set 
            {
                _showCassetteChangeHelpBallon = value;
                OnPropertyChanged("ShowCassetteChangeHelpBallon");
            }
        }

        /// <summary>
        /// The write and its notification sit between BeginBulkEditorStateChanges and
        /// EndBulkEditorStateChanges. Keep that pair balanced when editing this setter.
        /// </summary>
        public bool SymmetricLabel
        {
            get { return EditorState.SymmetricLabel; }
            set
            {
                BeginBulkEditorStateChanges();
                EditorState.SymmetricLabel = value;
                OnPropertyChanged("SymmetricLabel");
                EndBulkEditorStateChanges();
            }
        }

        /// <summary>
        /// Finds the farthest bottom-right edge of the die-cut label's objects along the length
        /// axis: Y in portrait, X otherwise. It adds CurrentLeaderTrailerValue and returns the
        /// result in twips. Example: in portrait, objects ending at 100 and 250 dips give 250 dips
        /// plus the leader value in dips, which is then converted back to twips.
        /// </summary>
        public virtual double MinLabelLength
        {
            get
            {
                double DistanceFromOrigin = 0.0;
                if (LabelService.CurrentLabel is DieCutLabel)
                {
                    DieCutLabel lbl = LabelService.CurrentLabel as DieCutLabel;
                    int infoCount = lbl.ObjectInfos.Count();

                    foreach (DieCutLabel.ObjectInfo info in lbl.ObjectInfos)
                        {
                            double DistanceFromOriginInDips = 0.0;
                            if (lbl.PaperOrientation == PaperOrientation.Portrait)
                                DistanceFromOriginInDips = info.Bounds.BottomRight.Y;
                            else
                                DistanceFromOriginInDips = info.Bounds.BottomRight.X;

                            if (DistanceFromOrigin < DistanceFromOriginInDips)
                                DistanceFromOrigin = DistanceFromOriginInDips;
                        }
                }

                // Zero means no object reaches past the origin: there are none, all end at or
                // before 0, or the label is not a DieCutLabel. The minimum then falls back to
                // MIN_DISTANCE. It is converted to dips only so that the final DipsToTwips returns
                // it in twips.
                if (DistanceFromOrigin == 0.0)
                {
                    DistanceFromOrigin = LengthConverters.TwipsToDips(ObjectLayoutEditorState.MIN_DISTANCE);
                }
                else
                {
                    // The editor state value is in twips, so it is converted to dips to keep the
                    // sum in one unit.
                    DistanceFromOrigin += LengthConverters.TwipsToDips(EditorState.CurrentLeaderTrailerValue());
                }
                return LengthConverters.DipsToTwips(DistanceFromOrigin);
            }
        }

        public virtual double MaxLabelLength
        {
            get
            {
                return ObjectLayoutEditorState.MAX_DISTANCE;
            }
        }

        public ObjectLayoutEditorModel():base()
        {
            DataMappingService.AutoMappingOn = false;
        }

        protected override void PreLabelInitialization()
        {
            base.PreLabelInitialization();
            // These two handlers move the DimensionChanged subscription from the outgoing label to
            // the incoming one.
            LabelChangingEvent.Subscribe(HandleLabelChanging);
            LabelChangedEvent.Subscribe(HandleLabelChanged);
        }

        protected override void InitializeLabel()
        {
            // Mappings are cleared before the base builds the label, so the new label starts
            // without the previous label's mappings.
            DataMapping.Clear();
            base.InitializeLabel();
            // Removing before adding keeps a single handler attached even if this runs again on
            // the same label. Delegates built from the same method and target compare equal, so -=
            // removes the earlier one.
            CurrentLabel.DimensionChanged -= new Label.DimensionChangedHandler(CurrentLabel_DimensionChanged);
            CurrentLabel.DimensionChanged += new Label.DimensionChangedHandler(CurrentLabel_DimensionChanged);
            OnPropertyChanged("CurrentLabel");
        }

        void HandleLabelChanging(Label oldLabel)
        {
            if (oldLabel != null)
            {
                // Detaches from the replaced label so it no longer triggers layout updates.
                // oldLabel is null when there was no earlier label.
                oldLabel.DimensionChanged -= new Label.DimensionChangedHandler(CurrentLabel_DimensionChanged);
            }
        }

        void HandleLabelChanged(Label label)
        {
            // Attaches to CurrentLabel with the same remove-then-add pattern, then remaps data for
            // it.
            CurrentLabel.DimensionChanged -= new Label.DimensionChangedHandler(CurrentLabel_DimensionChanged);
            CurrentLabel.DimensionChanged += new Label.DimensionChangedHandler(CurrentLabel_DimensionChanged);
            UpdateLabelLayout();
        }

        void CurrentLabel_DimensionChanged(object sender, DimensionChangedEventArgs e)
        {
            // An orientation change rebuilds the label through LabelService.CreateLabel. Mappings
            // are cleared first only when the state asks for it; TemplateObjectLayoutEditorState
            // returns false, so template editors keep theirs. Every dimension change then remaps
            // data.
            if (e.Type == DimensionChangeType.Orientation)
            {
                if (EditorState.ClearMappingsOnOrientationChange)
                {
                    DataMapping.Clear();
                }
                LabelService.CreateLabel();
            }
            UpdateLabelLayout();
        }

        protected override void SubscribeToEvents()
        {
            EventAggregator.GetEvent<EditorStatePropertyChangedEvent>().Subscribe(HandleEditorStatePropertyChangedEvent);
            EventAggregator.GetEvent<LabelLayoutChangedEvent>().Subscribe(HandleLabelLayoutChangedEvent);

            base.SubscribeToEvents();
        }

        protected override void UnSubscribeToEvents()
        {
            // Releases the two label handlers added in PreLabelInitialization along with those
            // from SubscribeToEvents.
            LabelChangingEvent.Unsubscribe(HandleLabelChanging);
            LabelChangedEvent.Unsubscribe(HandleLabelChanged);

            if (LabelService != null)
            {
                LabelService.CurrentLabel.DimensionChanged -= new Label.DimensionChangedHandler(CurrentLabel_DimensionChanged);
            }

            EventAggregator.GetEvent<EditorStatePropertyChangedEvent>().Unsubscribe(HandleEditorStatePropertyChangedEvent);
            EventAggregator.GetEvent<LabelLayoutChangedEvent>().Unsubscribe(HandleLabelLayoutChangedEvent);

            base.UnSubscribeToEvents();
        }

        protected override void HandleCassetteChanged(IConsumable cassette)
        {
            // Cassettes whose layout type has nothing in common with the current label type's
            // layout are ignored entirely.
            if (!LabelTypeService.CurrentLabelType.LabelLayout.ValueInCommon(cassette.LabelLayoutType))
            {
                return;
            }
            base.HandleCassetteChanged(cassette);
            DieCutLabelInfo dLblInfo = LabelService.CurrentLabel.Info as DieCutLabelInfo;
            // The label is rebuilt and the help balloon shown when there is no custom paper or its
            // width differs from CassetteService.RelatedDZSKU.TapeWidthPixels. Otherwise the
            // existing label is only updated. Layout is remapped in both cases.
            if (dLblInfo.CustomPaperInfo == null || dLblInfo.CustomPaperInfo.Size.Width != CassetteService.RelatedDZSKU.TapeWidthPixels)
            {
                if (dLblInfo.CustomPaperInfo == null && !cassette.IsDieCut)
                {
                    // Set before InitializeLabel so the rebuilt label for a non-die-cut cassette
                    // starts at DEFAULT_CONTINUOUS_LENGTH.
                    EditorState.LabelLengthWithMargins = ObjectLayoutEditorState.DEFAULT_CONTINUOUS_LENGTH;
                }
                InitializeLabel();
                ShowCassetteChangeHelpBallon = true;

            }
            else
            {
                LabelService.UpdateLabel();
            }
            UpdateLabelLayout();
        }
        #region Events Handlers
        void HandleLabelLayoutChangedEvent(Label label)
        {
            // A layout change can move objects, and MinLabelLength is computed from object bounds,
            // so it is announced again.
            OnPropertyChanged("MinLabelLength");
        }
        void HandleEditorStatePropertyChangedEvent(EditorStateChanges changes)
        {
            // Only orientation, label length and symmetric changes act here. Orientation is passed
            // to LabelHelper; the other two rebuild the label through UpdateLabel.
            foreach (string property in changes.ChangedProperties)
            {
                if (property == EditorBaseClasses.EditorState.ORIENTATION)
                {
                    LabelHelper.Orientation = EditorState.Orientation;
                }
                else if (property == ObjectLayoutEditorState.LABEL_LENGTH)
                {
                    UpdateLabel();
                }
                else if (property == EditorBaseClasses.EditorState.SYMMETRICLABEL)
                {
                    UpdateLabel();
                }
            }
        }
        #endregion
        #region Updaters
        protected void UpdateLabel()
        {
            LabelService.UpdateLabel();
            OnPropertyChanged("CurrentLabel");
        }

        /// <summary>
        /// Does nothing until a label exists. Otherwise it remaps data and raises CurrentLabel,
        /// which the view model turns into refreshes of the slider margins, MinLabelLength and
        /// LabelLength.
        /// </summary>
        protected override void UpdateLabelLayout()
        {
            if (CurrentLabel == null)
            {
                return;
            }
            MapData();
            OnPropertyChanged("CurrentLabel");
        }
    
        #endregion
    }
}
