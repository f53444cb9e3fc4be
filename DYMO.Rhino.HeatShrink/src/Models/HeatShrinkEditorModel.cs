/*
 * Runs the heat-shrink label editor and keeps it in step with the loaded consumable. On each
 * cassette change it lays the label out again, flips the stored orientation when the layout type
 * changes, and picks the nearest cable-size entry for the new width. Die-cut labels are held at
 * the SKU width, both on a cassette change and when the length is edited. Event tickets taken in
 * SubscribeToEvents are released in UnSubscribeToEvents. The layout type seen at the last handled
 * change is remembered to detect the next switch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DYMO.Common;
using DYMO.CrossPlatform.Services;
using DYMO.CrossPlatform.Services.ServiceImplementations.EventService;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.HeatShrink.Resources.LocalizationResources;

namespace DYMO.Rhino.HeatShrink.Models
{
    public class HeatShrinkEditorModel : ObjectLayoutEditorModel<HeatShrinkEditorState>
    {
        #region Fields

        /// <summary>
        /// Minimum auto-resize length: 1.25 inches in twips, which is 1800 at 1440 twips per inch.
        /// </summary>
        public static readonly double MIN_DISTANCE = LengthConverters.ToTWIPS(1.25, MeasureUnits.INCH);

        /// <summary>
        /// Keyed by width in millimetres; UpdateCableWidth picks the key nearest the current width
        /// and reads its three strings.
        /// </summary>
        private readonly Dictionary<double, Tuple<string, string, string>> _hstCableDiameters;
        private string _cableSize;
        private string _cableName;

        private object _editorStatePropertyChangedEventTicket;
        private object _consumableChangeInitiatedEventTicket;

        /// <summary>
        /// Layout type at the last handled cassette change, compared by HandleCassetteChanged to
        /// decide whether the stored orientation must flip.
        /// </summary>
        private ELabelLayoutType _previousLayoutType;

        #endregion //Fields

        #region Properties

        protected EditorStatePropertyChangedEvent EditorStatePropertyChangedEvent { get; set; }
        protected ConsumableChangeInitiatedEvent ConsumableChangeInitiatedEvent { get; set; }

        /// <summary>
        /// Read live from the current SKU, so change notifications for it are raised by hand in
        /// HandleCassetteChanged.
        /// </summary>
        public bool IsDieCut { get { return ConsumableService.CurrentSKU.IsDieCut; } }

        public string CableSize
        {
            get { return _cableSize; }
            set
            {
                _cableSize = value;
                OnPropertyChanged("CableSize");
            }
        }

        public string CableName
        {
            get { return _cableName; }
            set
            {
                _cableName = value;
                OnPropertyChanged("CableName");
            }
        }

        /// <summary>
        /// For HEAT_SHRINK_LABEL layouts the getter and setter both invert, so setting a value and
        /// reading it back returns the same value while EditorState holds the opposite.
        /// </summary>
        public PaperOrientation DisplayOrientation
        {
            get
            {
                // HT2500 portrait labels are transformed into landscape for Editor
                if (ConsumableService.CurrentSKU.LabelLayoutType == ELabelLayoutType.HEAT_SHRINK_LABEL)
                {
                    return EditorState.Orientation == PaperOrientation.PORTRAIT ? PaperOrientation.LANDSCAPE : PaperOrientation.PORTRAIT;
                }
                return EditorState.Orientation;
            }
            set
            {
                if (ConsumableService.CurrentSKU.LabelLayoutType == ELabelLayoutType.HEAT_SHRINK_LABEL)
                {
                    EditorState.Orientation = (value == PaperOrientation.PORTRAIT) ? PaperOrientation.LANDSCAPE : PaperOrientation.PORTRAIT;
                }
                else
                {
                    EditorState.Orientation = value;
                }
            }
        }
        #endregion//Properties

        #region Constructor

        public HeatShrinkEditorModel()
        {
            _hstCableDiameters = new Dictionary<double, Tuple<string, string, string>>();

            _cableSize = string.Empty;
            _cableName = string.Empty;

            _hstCableDiameters.Add(6, new Tuple<string, string, string>("2.35", "1.273-3.820", HeatShrinkEditorResources.HeatShrinkCable_6mm));
            _hstCableDiameters.Add(9, new Tuple<string, string, string>("3.5", "1.8-5.2", HeatShrinkEditorResources.HeatShrinkCable_9mm));
            _hstCableDiameters.Add(12, new Tuple<string, string, string>("5.1", "2.546-7.639", HeatShrinkEditorResources.HeatShrinkCable_12mm));
            _hstCableDiameters.Add(19, new Tuple<string, string, string>("8.3", "4.6-12.0", HeatShrinkEditorResources.HeatShrinkCable_19mm));
            _hstCableDiameters.Add(24, new Tuple<string, string, string>("10", "5.093-15.279", HeatShrinkEditorResources.HeatShrinkCable_24mm));
            _hstCableDiameters.Add(53.80, new Tuple<string, string, string>("22.71", "11.417-34.250", HeatShrinkEditorResources.HeatShrinkCable_53mm));

            // Runs after the table is filled, because it indexes the table with the chosen key.
            UpdateCableWidth();
            // Seeds the comparison that HandleCassetteChanged makes on the first change.
            _previousLayoutType = ConsumableService.CurrentSKU.LabelLayoutType;
        }

        #endregion//Constructor

        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();

            ConsumableChangeInitiatedEvent = EventAggregator.GetEvent<ConsumableChangeInitiatedEvent>();
            // The returned tickets are kept because Unsubscribe takes the ticket, not the handler.
            _consumableChangeInitiatedEventTicket = ConsumableChangeInitiatedEvent.Subscribe(HandleCassetteChanging);

            EditorStatePropertyChangedEvent = EventAggregator.GetEvent<EditorStatePropertyChangedEvent>();
            _editorStatePropertyChangedEventTicket = EditorStatePropertyChangedEvent.Subscribe(HandleStatePropertyChanged);
        }

        protected override void UnSubscribeToEvents()
        {
            base.UnSubscribeToEvents();

            // Uses the event properties that SubscribeToEvents assigned, so it needs that call to
            // have run first.
            ConsumableChangeInitiatedEvent.Unsubscribe(_consumableChangeInitiatedEventTicket);
            EditorStatePropertyChangedEvent.Unsubscribe(_editorStatePropertyChangedEventTicket);
        }

        private void HandleStatePropertyChanged(EditorStateChanges changes)
        {
            // Only ShowOutline and LabelLength are acted on; other property names pass through
            // unchanged.
            foreach (var changedProperty in changes.ChangedProperties)
            {
                switch (changedProperty)
                {
                    case "ShowOutline":
                        // Must set label outline here as Show Outline check box has no binding
                        LabelHelper.OutlineLabel = EditorState.ShowOutline;
                        break;
                    case "LabelLength":
                        // Die-cut labels have a fixed length, so any edited length is reset to the
                        // SKU width.
                        if (ConsumableService.CurrentSKU.IsDieCut)
                        {
                            EditorState.LabelLength = ConsumableService.CurrentSKU.Dimensions.Width;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// A null cassette skips all layout work but still raises the three notifications and
        /// records the layout type.
        /// </summary>
        protected override void HandleCassetteChanged(IConsumable cassette)
        {
            if (cassette != null)
            {
                if (!cassette.LabelLayoutType.ValueInCommon(ELabelLayoutType.HEAT_SHRINK_ROLLS))
                {
                    // Leaves without notifications and without recording the layout type, so the
                    // next comparison is still against the last handled cassette.
                    return;
                }

                // Moving into or out of HEAT_SHRINK_LABEL turns the inversion in
                // DisplayOrientation on or off. Flipping the stored value keeps the orientation
                // shown to the user the same.
                if (_previousLayoutType != ConsumableService.CurrentSKU.LabelLayoutType)
                {
                    EditorState.Orientation = (EditorState.Orientation == PaperOrientation.PORTRAIT) ? PaperOrientation.LANDSCAPE : PaperOrientation.PORTRAIT;
                }

                // HT2500 Die Cut
                var labelInfoDieCut = (DieCutLabelInfo)base.LabelService.CurrentLabel.Info;
                // Die-cut: reinitialise only when custom paper info exists, then refresh and fix
                // the length at the SKU width. Auto-resize: refresh only if the label type's
                // layout shares a value with the cassette's. Otherwise: base handling.
                if (ConsumableService.CurrentSKU.IsDieCut)
                {
                    if (labelInfoDieCut.CustomPaperInfo != null)
                    {
                        InitializeLabel();
                    }

                    LabelService.UpdateLabel();
                    UpdateLabelLayout();
                    EditorState.LabelLength = ConsumableService.CurrentSKU.Dimensions.Width;
                }
                else if (EditorState.IsAutoResize)
                {
                    if (!LabelTypeService.CurrentLabelType.LabelLayout.ValueInCommon(cassette.LabelLayoutType))
                    {
                        return;
                    }

                    if ((cassette.IsDieCut == false) && (labelInfoDieCut.CustomPaperInfo == null))
                    {
                        //Updating the label layout because for non die cut it doesn't do it on XML parsing (among a couple of other properties that it doesn't update either)
                        InitializeLabel();
                    }

                    LabelService.UpdateLabel();
                    UpdateLabelLayout();
                }
                else
                {
                    base.HandleCassetteChanged(cassette);
                }

                // Runs on every branch that does not return early, so the cable text follows the
                // new width.
                UpdateCableWidth();
            }

            OnPropertyChanged("PrintableArea");
            OnPropertyChanged("DisplayOrientation");
            OnPropertyChanged("IsDieCut");

            // Recorded last, after the orientation comparison above has used the old value.
            _previousLayoutType = ConsumableService.CurrentSKU.LabelLayoutType;
        }

        /// <summary>
        /// Raised when a change starts, so the factory for die-cut or continuous labels is in place
        /// before HandleCassetteChanged lays the label out.
        /// </summary>
        private void HandleCassetteChanging(IConsumable cassette)
        {
            ((HeatShrinkLabelType)LabelTypeService.CurrentLabelType).SetCurrentLabelFactory(cassette.IsDieCut);
        }

        /// <summary>
        /// Gets the min length of label.
        /// </summary>
        public override double MinLabelLength
        {
            get
            {
                // Die-cut labels are held at the SKU width, auto-resize labels at MIN_DISTANCE,
                // and all others use the base minimum.
                return IsDieCut ? base.ConsumableService.CurrentSKU.Dimensions.Width : EditorState.IsAutoResize ? HeatShrinkEditorModel.MIN_DISTANCE : base.MinLabelLength;
            }
        }

        protected override void UpdateLabelLayout()
        {
            if (CurrentLabel != null)
            {
                // Set before the base call so that the layout it builds uses the current outline
                // choice.
                LabelService.CurrentLabel.IsOutlined = EditorState.ShowOutline;

                base.UpdateLabelLayout();
            }
        }

        private void UpdateCableWidth()
        {
            // HEAT_SHRINK_LABEL layouts take the die-cut paper height in DIPs; other layouts take
            // the tape width in twips. Both are converted to millimetres.
            var cableWidthMM = ConsumableService.CurrentSKU.LabelLayoutType == ELabelLayoutType.HEAT_SHRINK_LABEL ?
                LengthConverters.FromDIPS(((DieCutPaperInfo)ConsumableService.RelatedDZSKU.InternalPaperInfo).Dimensions.Size.Height, MeasureUnits.MM) :
                LengthConverters.FromTWIPS(ConsumableService.RelatedDZSKU.TapeWidth, MeasureUnits.MM);

            // The nearest key wins. For a width of 10 mm the distances are 4, 1, 2, 9, 14 and
            // 43.8, so key 9 is chosen.
            var closestValue = _hstCableDiameters.Keys.OrderBy(width => Math.Abs(cableWidthMM - width)).First();

            var cableProperties = _hstCableDiameters[closestValue];

            // Joins the first two table strings with "|"; the third goes to CableName.
            CableSize = cableProperties.Item1 + "|" + cableProperties.Item2;
            CableName = cableProperties.Item3;
        }
    }
}
