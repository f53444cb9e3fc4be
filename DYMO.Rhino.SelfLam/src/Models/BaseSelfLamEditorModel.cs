/*
 * Shared editor model for the single-label and sheet variants that adds, on top of the
 * object-layout editor, the cable that the current label suits. A table, filled once, maps each
 * label id to a nominal size, a size range and a cable-name text. UpdateCabelType looks up a label
 * id and publishes the result through CableName and CableSize. The lookup runs at construction,
 * after every editor state property change and after a die-cut cassette change, each time followed
 * by notifications for CableSize, CableName and LabelImageSource. Cassettes that are not die-cut
 * fall through to the base class handling.
 */
using DYMO.CrossPlatform.Services.ServiceImplementations.EventService;
using DYMO.DLS.Runtime;
using DYMO.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Events;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;


namespace DYMO.Rhino.SelfLam.Models
{
    public class BaseSelfLamEditorModel<T> : ObjectLayoutEditorModel<T>
        where T : ObjectLayoutEditorState, new()
    {

        #region eventing

        /// <summary>
        /// Kept so UnSubscribeToEvents can hand the subscription ticket back to the same event
        /// instance.
        /// </summary>
        protected EditorStatePropertyChangedEvent EditorStatePropertyChangedEvent { get; set; }


        private object _consumableChangeInitiatedEventTicket;
        private object _editorStatePropertyChangedEventTicket;

        #endregion

        /// <summary>
        /// Label id to ((nominal size, size range), cable names); all nine entries are filled by
        /// setSelfLamCableDictionary.
        /// </summary>
        private readonly Dictionary<string, KeyValuePair<KeyValuePair<string, string>, string>> _selfLamCableDiameters;
        private string _cableSize;
        private string _cableName;

        public BaseSelfLamEditorModel()
        {
            _selfLamCableDiameters = new Dictionary<string, KeyValuePair<KeyValuePair<string, string>, string>>();
            _cableSize = string.Empty;
            _cableName = string.Empty;
            // The lookup runs during construction, so ConsumableService.CurrentSKU must already be
            // set and its LabelID must be one of the table's keys.
            UpdateCabelType(ConsumableService.CurrentSKU.LabelID, ConsumableService.RelatedDZSKU?.LabelImageSource);
        }

        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();
            EditorStatePropertyChangedEvent = EventAggregator.GetEvent<EditorStatePropertyChangedEvent>();
            // The ticket is stored so the subscription can be removed in UnSubscribeToEvents.
            _editorStatePropertyChangedEventTicket = EditorStatePropertyChangedEvent.Subscribe(HandleStatePropertyChanged);
        }

        protected override void UnSubscribeToEvents()
        {
            base.UnSubscribeToEvents();
            ConsumableChangedEvent.Unsubscribe(_consumableChangeInitiatedEventTicket);
            EditorStatePropertyChangedEvent.Unsubscribe(_editorStatePropertyChangedEventTicket);
        }

        protected virtual void HandleStatePropertyChanged(EditorStateChanges changes)
        {
            // Does nothing once the table is filled; the lookup below then re-reads the current
            // SKU's label id.
            setSelfLamCableDictionary();
            UpdateCabelType(ConsumableService.CurrentSKU.LabelID, ConsumableService.RelatedDZSKU?.LabelImageSource);
            OnPropertyChanged(nameof(CableSize));
            OnPropertyChanged(nameof(CableName));
            OnPropertyChanged(nameof(LabelImageSource));
        }

        protected override void HandleCassetteChanged(IConsumable cassette)
        {
            if (cassette == null)
                return;

            // Cassettes whose layout type shares no value with LabelLayout are ignored.
            if (!cassette.LabelLayoutType.ValueInCommon(LabelType.LabelLayout))
                return;

            // Null when the current label is not die-cut, e.g. in the sheet editor.
            DieCutLabelInfo dieCutLabel = LabelService.CurrentLabel.Info as DieCutLabelInfo;

            // Die-cut SKUs are handled here in full; anything else goes to the base handler.
            if (ConsumableService.CurrentSKU.IsDieCut)
            {
                IDZConsumable dzConsumable = ConsumableService.RelatedDZSKU;

                // The label is reinitialised only when the current label is die-cut and carries
                // custom paper info.
                if (dieCutLabel?.CustomPaperInfo != null)
                {
                    InitializeLabel();
                }

                // The label is updated before the layout, and the label length is then taken from
                // the SKU's height.
                LabelService.UpdateLabel();

                UpdateLabelLayout();

                EditorState.LabelLength = ConsumableService.CurrentSKU.Dimensions.Height;

                // Without a related DZ SKU the cable fields keep their previous values, although
                // the three notifications below still fire.
                if (dzConsumable != null)
                    UpdateCabelType(cassette.LabelID, dzConsumable.LabelImageSource);

                OnPropertyChanged(nameof(CableSize));
                OnPropertyChanged(nameof(CableName));
                OnPropertyChanged(nameof(LabelImageSource));
            }
            else
            {
                base.HandleCassetteChanged(cassette);
            }
        }

        //     * SelfLam_21mm = 0.83”
        //         * SelfLam_38.1mm = 1.5”
        //         * SelfLam_50.8mm = 2” 
        //for stated label sizes, the cable vs size mapping is 
        //SelfLam21x21mm, SelfLam38_1x21mm, and SelfLam50_8x21mm
        //SelfLam21x40mm, SelfLam38_1x40mm, and SelfLam50_8x40mm
        //SelfLam21x101_6mm, SelfLam38_1x101_6mm, andSelfLam50_8x101_6mm
        // this mapping needs to be done by the match order
        #region data binding
        public string CableSize
        {
            get { return _cableSize; }
            // The notification is raised on every assignment, even when the value is unchanged.
            set
            {
                _cableSize = value;
                OnPropertyChanged(nameof(CableSize));
            }
        }

        public string CableName
        {
            get { return _cableName; }
            set
            {
                _cableName = value;
                OnPropertyChanged(nameof(CableName));
            }
        }

        /// <summary>
        /// this maps the label ids to the lable names and sizes and outputs a lable like
        //Cable Sizes: 0.126 to 0.152 OR
        //Cable Names : AWG 16 to AWG 14, Cat 5/6
        /// </summary>
        public void setSelfLamCableDictionary()
        {
            // The guard matters because Dictionary.Add throws ArgumentException on a duplicate
            // key, so a second fill would fail.
            if (_selfLamCableDiameters.Count == 0)
            {
                // SelfLam 21 mm x 21 mm = 0.83" x 0.83"
                _selfLamCableDiameters.Add("SelfLam21x21mm",
                     new KeyValuePair<KeyValuePair<string, string>, string>(new KeyValuePair<string,string>("3.264", "2.87-3.86"), "AWG 9 – 7"));

                // SelfLam 21 mm x 40 mm = 0.83" x 1.57"
                _selfLamCableDiameters.Add("SelfLam21x40mm",
                     new KeyValuePair<KeyValuePair<string, string>, string>(new KeyValuePair<string, string>("6.06", "4.78-7.96" ), "AWG 4 – 1, Cat 5/6, Coax"));

                // SelfLam 21mm x 101.6 mm = 0.83" x 4"
                _selfLamCableDiameters.Add("SelfLam21x101_6mm",
                     new KeyValuePair<KeyValuePair<string, string>, string>(new KeyValuePair<string, string>("9.266", "7.97-24.20"), "AWG 1 – 4/0"));

                // SelfLam 38.1 mm x 21 mm = 1.50" x 0.83"
                _selfLamCableDiameters.Add("SelfLam38_1x21mm",
                     new KeyValuePair<KeyValuePair<string, string>, string>(new KeyValuePair<string, string>("3.264", "2.87-3.86"), "AWG 9 – 7"));

                // SelfLam 38.1 mm x 40 mm = 1.50" x 1.57"
                _selfLamCableDiameters.Add("SelfLam38_1x40mm",
                     new KeyValuePair<KeyValuePair<string, string>, string>(new KeyValuePair<string, string>("6.06", "4.78-7.96"), "AWG 4 – 1, Cat 5/6, Coax"));

                // SelfLam 38.1 mm x 101.6 mm = 1.50" x 4"
                _selfLamCableDiameters.Add("SelfLam38_1x101_6mm",
                     new KeyValuePair<KeyValuePair<string, string>, string>(new KeyValuePair<string, string>("9.266", "7.97-24.20"), "AWG 1 – 4/0"));

                // SelfLam 50.8 mm x 21 mm = 2.00" x 0.83"
                _selfLamCableDiameters.Add("SelfLam50_8x21mm",
                     new KeyValuePair<KeyValuePair<string, string>, string>(new KeyValuePair<string, string>("3.264", "2.87-3.86"), "AWG 9 – 7"));

                // SelfLam 50.8 mm x 40 mm = 2.00" x 1.57"
                _selfLamCableDiameters.Add("SelfLam50_8x40mm", 
                     new KeyValuePair<KeyValuePair<string, string>, string>(new KeyValuePair<string, string>("6.06", "4.78-7.96"), "AWG 4 – 1, Cat 5/6, Coax"));

                // SelfLam 50.8 mm x 101.6 mm = 2.00" x 4"
                _selfLamCableDiameters.Add("SelfLam50_8x101_6mm",
                     new KeyValuePair<KeyValuePair<string, string>, string>(new KeyValuePair<string, string>("9.266", "7.97-24.20"), "AWG 1 – 4/0"));
            }
        }
        /// <summary>
        /// this identified the label and passes the data to the UI that updates cable name and size
        /// </summary>
        /// <param name="skuName"></param>
        /// <param name="imgSource"></param>
        public void UpdateCabelType(string skuName, ImageSource imgSource)
        {
            // Makes the lookup work before any editor state change has filled the table, as in the
            // constructor call.
            if (_selfLamCableDiameters.Count == 0)
                setSelfLamCableDictionary();
            
            // skuName must be one of the nine keys, or the indexer throws KeyNotFoundException;
            // imgSource is not read here.
            CableName = _selfLamCableDiameters[skuName].Value;
            // For "SelfLam38_1x40mm" this gives CableName "AWG 4 – 1, Cat 5/6, Coax" and CableSize
            // "6.06|4.78-7.96".
            CableSize = _selfLamCableDiameters[skuName].Key.Key + "|" + _selfLamCableDiameters[skuName].Key.Value;
        }

        #endregion
    }
}
