/*
 * View model for the sheet layout of the editor, registered for sheet labels. Initialize reuses
 * the single-label view's data template for this type and relays model changes to its own bindable
 * properties. While subscribed, it pushes the current label, data mappings and data table into the
 * shared SheetLabelMediator, and it drops its cached SheetInfo when the consumable changes. The
 * paging commands keep CurrentSheetIndex between zero and NumberOfSheets minus one. A sticker
 * click selects the sticker's data row, growing the table when needed, then places and shows the
 * label edit frame at the sticker.
 */
using DYMO.CrossPlatform.Services.ServiceImplementations.EventService;
using DYMO.DLS.Runtime;
using DYMO.Common;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.MetadataHelpers;
using DYMO.Rhino.Common.ViewModels;
using DYMO.WPFCommon.Controls.SheetLabelViewerControl;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DYMO.Rhino.SelfLam.Models;
using DYMO.WPFCommon.Controls;
using DYMO.WPFCommon.MVVM;


namespace DYMO.Rhino.SelfLam.ViewModels
{
    [LabelEditorExport("SheetEditor", ELabelLayoutType.SheetLabel)]
    public class SheetSelfLamEditorViewModel : BaseSelfLamViewModel<SheetSelfLamEditorState, SheetSelfLamEditorModel>
    {
        // when we subscribe, only worry about the events we are inerested in
        private bool _loaded;
        /// <summary>
        /// Tickets returned by Subscribe, each handed back to Unsubscribe in UnsubscribeToEvents.
        /// </summary>
        private object _labelChangedEventTicket;
        private object _labelLayoutBulkChangeEndTicket;
        private object _consumableChangedEventTicket;
        private object _dataMappingChangedEventTicket;
        private object _dataMappingBulkChangeEndTicket;
        private object _dataTableChangedEventTicket;

        #region Overriden virtual methods

        public override void Initialize()
        {

            base.Initialize();

            // Relays model property names to this view model's names, for example model
            // CurrentRowIndex becomes CurrentDataRowIndex; every other name is dropped.
            _model.PropertyChanged += (o, a) =>
            {
                switch (a.PropertyName)
                {
                    case nameof(_model.CurrentRowIndex):
                        OnPropertyChanged(nameof(CurrentDataRowIndex));
                        break;

                    case nameof(_model.StartCell):
                        OnPropertyChanged(nameof(StartCell));
                        break;
                }
            };

            //Wpf template override

            ResourceDictionary LabelingViewResourceDictionary = new ResourceDictionary();
            // Loads the single-label view's resources so their data template can be reused for
            // this sheet view model.
            LabelingViewResourceDictionary.Source = new Uri("/DYMO.Rhino.SelfLam;component/Views/SelfLamEditorView.xaml", UriKind.Relative);
            DataTemplateKey overridenAppViewFactoryViewTemplateKey = new DataTemplateKey(typeof(SelfLamEditorViewModel));
            DataTemplate overridenAppViewFactoryViewTemplate = (DataTemplate)LabelingViewResourceDictionary[overridenAppViewFactoryViewTemplateKey];
            // Retargets the template object itself, so it now applies to
            // SheetSelfLamEditorViewModel.
            overridenAppViewFactoryViewTemplate.DataType = typeof(SheetSelfLamEditorViewModel);
            // The loaded dictionary no longer maps SelfLamEditorViewModel to this template; the
            // template is re-added below under the sheet view model's key.
            LabelingViewResourceDictionary.Remove(overridenAppViewFactoryViewTemplateKey);
            ResourceDictionary mergedDictionary = new ResourceDictionary();
            mergedDictionary.MergedDictionaries.Add(LabelingViewResourceDictionary);
            mergedDictionary.Add( new DataTemplateKey(typeof(SheetSelfLamEditorViewModel)), overridenAppViewFactoryViewTemplate);
            // Merging into the application resources lets WPF find the template for this view
            // model anywhere.
            Application.Current.Resources.MergedDictionaries.Add(mergedDictionary);
            // The edit frame starts hidden until a sticker on the sheet viewer is clicked.
            _showLabelEditFrameProperty = false;
        }

        /// <summary>
        /// Passes through to the model; the change notification arrives through the relay set up in
        /// Initialize.
        /// </summary>
        public KeyValuePair<int,int> StartCell
        {
            get { return _model.StartCell; }
            set { _model.StartCell = value; }
        }

        public override bool ShowSheetViewer => true;

        protected override EJobFileConversionType JobFileConversionParameters
        {
            // Asks the job file converters to swap back to the cassette, which turns the sheet job
            // into a single-label job.
            get { return EJobFileConversionType.SwapToCassette; }
        }

        protected EditorStatePropertyChangedEvent EditorStatePropertyChangedEvent { get; set; }

        /// <summary>
        /// Each subscription keeps its ticket so UnsubscribeToEvents can release exactly that
        /// handler.
        /// </summary>
        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();

            _labelChangedEventTicket = EventAggregator.GetEvent<LabelChangedEvent>()
                .Subscribe(HandleLabelChanged);

            _labelLayoutBulkChangeEndTicket = EventAggregator.GetEvent<LabelLayoutBulkChangeEnd>()
                .Subscribe(HandleLabelDetailsChange);

            // This event will hit on the cassette installation and the replacement of tape
            _consumableChangedEventTicket = EventAggregator.GetEvent<ConsumableChangedEvent>()
                .Subscribe(HandleConsumableChange);

            _dataMappingChangedEventTicket = EventAggregator.GetEvent<DataMappingChangedEvent>()
                .Subscribe(HandleMappingChange);

            _dataMappingBulkChangeEndTicket = EventAggregator.GetEvent<DataMappingBulkChangeEnd>()
                .Subscribe(HandleMappingDetailsChange);

            _dataTableChangedEventTicket = EventAggregator.GetEvent<DataTableChangedEvent>()
                .Subscribe(HandleDataChange);

            // Sticker clicks are honoured only after the subscriptions are in place.
            _loaded = true;
        }

        protected override void UnsubscribeToEvents()
        {
            base.UnsubscribeToEvents();

            EventAggregator.GetEvent<LabelChangedEvent>().Unsubscribe(_labelChangedEventTicket);

            EventAggregator.GetEvent<LabelLayoutBulkChangeEnd>().Unsubscribe(_labelLayoutBulkChangeEndTicket);

            EventAggregator.GetEvent<ConsumableChangedEvent>().Unsubscribe(_consumableChangedEventTicket);

            EventAggregator.GetEvent<DataMappingChangedEvent>().Unsubscribe(_dataMappingChangedEventTicket);

            EventAggregator.GetEvent<DataMappingBulkChangeEnd>().Unsubscribe(_dataMappingBulkChangeEndTicket);

            EventAggregator.GetEvent<DataTableChangedEvent>().Unsubscribe(_dataTableChangedEventTicket);

            // Clears the flag so that OnClickSticker ignores clicks after unsubscribing.
            _loaded = false;
        }



        private void HandleConsumableChange(IConsumable consumable)
        {
            // Clears the cache so the next SheetInfo read rebuilds it from the sheet consumable
            // linked to the new cassette.
            SheetInfo = null;
            OnPropertyChanged(nameof(SheetInfo));
        }

        
        /// <summary>
        /// Both label events hand the mediator the current label rather than the event's payload.
        /// </summary>
        private void HandleLabelChanged(Label label)
        {
            SheetLabelMediator.Instance.Label = CurrentLabel;
        }

        private void HandleLabelDetailsChange(bool change)
        {
            SheetLabelMediator.Instance.Label = CurrentLabel;
        }

        /// <summary>
        /// Both mapping events push the model's whole current mapping, whatever the payload says.
        /// </summary>
        private void HandleMappingDetailsChange(bool change)
        {
            SheetLabelMediator.Instance.DataMappings = _model.DataMapping;
        }   

        private void HandleMappingChange(DataMappingChanges changes)
        {
            SheetLabelMediator.Instance.DataMappings = _model.DataMapping;
        }
        
        private void HandleDataChange(DataTableChanges changes)
        {
            // Shares the current data table with the mediator after any table change.
            SheetLabelMediator.Instance.DataTable = DataTable;
        }

        private void HandleStatePropertyChanged(EditorStateChanges changes)
        {
            foreach (string changedProp in changes.ChangedProperties)
            {
                switch (changedProp)
                {
                    case "StartCell":
                        OnPropertyChanged("StartCell");
                        break;
                }
            }
        }
        #endregion

        #region ILabelCanvas Support
        private double _lefXinCanvasProperty;
        /// <summary>
        /// Canvas position of the label edit frame, set only by a sticker click.
        /// </summary>
        public double LEFXinCanvas
        {
            get { return _lefXinCanvasProperty; }
            private set
            {
                _lefXinCanvasProperty = value;
                OnPropertyChanged(nameof(LEFXinCanvas));
            }
        }

        private double _lefYinCanvasProperty;
        public double LEFYinCanvas
        {
            get { return _lefYinCanvasProperty; }
            private set
            {
                _lefYinCanvasProperty = value;
                OnPropertyChanged(nameof(LEFYinCanvas));
            }
        }        

        private bool _showLabelEditFrameProperty;

        /// <summary>
        /// Read-only to bindings; OnClickSticker sets the backing field and raises the notification
        /// by hand.
        /// </summary>
        public override bool ShowLabelEditFrame
        {
            get { return _showLabelEditFrameProperty; }
        }

        public int CurrentDataRowIndex
        {
            get{ return _model.CurrentRowIndex;}

            set
            {
                // The model's own CurrentRowIndex notification is also relayed to this name by
                // Initialize.
                _model.CurrentRowIndex = value;
                OnPropertyChanged(nameof(CurrentDataRowIndex));
            }
        }

        private DYMO.WPFCommon.Controls.SheetLabelViewerControl.SheetInfo _sheetInfo = null;

        public DYMO.WPFCommon.Controls.SheetLabelViewerControl.SheetInfo SheetInfo
        {
            // Built on first read and cached until a consumable change clears it; stays null while
            // no linked sheet consumable exists.
            get
            {
                if (_sheetInfo != null)
                    return _sheetInfo;

                // Only the first sheet consumable linked to the current cassette is used.
                SheetConsumable sheetConsumable = _model.ConsumableService.GetLinkedComsumableListWithCurrentCassette<SheetConsumable>().FirstOrDefault();

                if (sheetConsumable != null)
                    _sheetInfo = new SheetInfo(sheetConsumable);

                return _sheetInfo;
            }
            private set { _sheetInfo = value; }
        }

        /// <summary>
        /// Read live from the data service on every access and never cached.
        /// </summary>
        public DataTable DataTable { get { return _model.DataService.CurrentDataTable; } }

        private int _currentSheetIndex;
        public int CurrentSheetIndex
        {
            get
            {
                return _currentSheetIndex;
            }

            set
            {
                _currentSheetIndex = value;
                OnPropertyChanged(nameof(CurrentSheetIndex));
            }
        }

        private int _numberOfSheets;
        public int NumberOfSheets
        {
            get
            {
                return _numberOfSheets;
            }
            set
            {
                _numberOfSheets = value;
                OnPropertyChanged(nameof(NumberOfSheets));
            }
        }

        protected DelegateCommand _nextSheetCommand;
        public ICommand NextSheetCommand
        {
            get
            {
                // The command is created on first access and reused afterwards.
                if (_nextSheetCommand == null)
                {
                    _nextSheetCommand = new DelegateCommand(this.MoveToNextSheet, CanExecuteNextSheet);
                }
                return _nextSheetCommand;
            }
        }

        private void MoveToNextSheet()
        {
            // With NumberOfSheets 3 and index 2, 2+1<3 fails, so the index stays on the last
            // sheet; CanExecuteNextSheet applies the same test.
            if (CurrentSheetIndex + 1 < NumberOfSheets)
            {
                CurrentSheetIndex++;
            }
        }
        private bool CanExecuteNextSheet()
        {
            return (CurrentSheetIndex + 1 < NumberOfSheets);
        }

        protected DelegateCommand _previousSheetCommand;
        public ICommand PreviousSheetCommand
        {
            get
            {
                if (_previousSheetCommand == null)
                {
                    _previousSheetCommand = new DelegateCommand( MoveToPreviousSheet, CanExecutePreviousSheet);
                }
                return _previousSheetCommand;
            }
        }

        private void MoveToPreviousSheet()
        {
            // Index 0 is the lower bound; CanExecutePreviousSheet uses the same test.
            if (_currentSheetIndex > 0)
            {
                CurrentSheetIndex = _currentSheetIndex - 1;
            }
        }
        private bool CanExecutePreviousSheet ()
        {
            return (_currentSheetIndex > 0);
        }

        protected DelegateCommand<StickerInfo> OnClickStickerDelegate;
        public ICommand OnClickStickerCommand
        {
            get
            {
                if (OnClickStickerDelegate == null)
                {
                    OnClickStickerDelegate = new DelegateCommand<StickerInfo>(OnClickSticker);
                }
                return OnClickStickerDelegate;
            }
        }

        private void OnClickSticker( StickerInfo sticker )
        {      
            // Ignores clicks while unsubscribed and clicks on stickers that are not on the sheet.
            if (!_loaded || !sticker.IsOnSheet)
                return;

            // Overflows from the previous edit position are closed before the frame moves.
            LabelEditFrameMediator.Instance.CloseAllOverflows();
            int dataRowNumber = sticker.DataRowNumber;

            if ( dataRowNumber < 0)
            {
                // A negative number is taken as a row index the table must grow to reach: -7 with
                // 5 rows adds 7-5+1=3 rows, giving 8 rows so index 7 exists.
                dataRowNumber = -dataRowNumber;
                int initialRowCount = _model.DataService.CurrentDataTable.Rows.Count;
                _model.DataService.AddRowsToDataTable(dataRowNumber - initialRowCount + 1);
            }

            // The current row is assigned only when the index is in range and differs from the
            // current one.
            if ( dataRowNumber >= 0 && dataRowNumber < _model.DataService.CurrentDataTable.Rows.Count
                && dataRowNumber != _model.DataService.CurrentRowIndex)
                _model.DataService.CurrentRowIndex = dataRowNumber;

            // The frame is placed at the sticker's location plus the offset of the label contents
            // inside the sticker.
            LEFXinCanvas = sticker.Location.X + sticker.LabelContentsOffset.X;
            LEFYinCanvas = sticker.Location.Y + sticker.LabelContentsOffset.Y;

            // The field is written directly, since ShowLabelEditFrame has no setter, and the
            // notification is raised by hand.
            _showLabelEditFrameProperty = true;
            OnPropertyChanged(nameof(ShowLabelEditFrame));
        }


        #endregion
    }
}
