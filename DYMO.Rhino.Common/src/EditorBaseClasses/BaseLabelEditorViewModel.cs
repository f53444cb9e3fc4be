namespace DYMO.Rhino.Common.EditorBaseClasses
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using DYMO.Common;
    using DYMO.DLS.Runtime;
    using Label = DYMO.DLS.Runtime.Label;
    using DYMO.Prism.Common;
    using DYMO.Prism.Common.Commands;
    using DYMO.Prism.Common.Interfaces;
    using DYMO.Rhino.Common.Events;
    using DYMO.Rhino.Common.HelperClasses;
    using DYMO.Rhino.Common.Interfaces;
    using DYMO.Rhino.Common.Interfaces.Services;
    using DYMO.Rhino.Common.Settings;
    using DYMO.Rhino.Common.Templates;
    using DYMO.Rhino.Common.ViewModels;
    using DYMO.WPFCommon;
    using DYMO.WPFCommon.AttachedProperties;
    using DYMO.WPFCommon.Controls;
    using DYMO.WPFCommon.DataSourceClasses;
    using DYMO.WPFCommon.MVVM;
    using DYMO.WPFCommon.RoutedEvents;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.ServiceLocation;
    using Microsoft.Win32;
    using System.Xml;

    /// <summary>
    /// this is the view model layer of the editors.
    /// this class implements binding between this class and View layer
    /// </summary>
    public class BaseLabelEditorViewModel<T, U> : BaseRhinoViewModel where T : EditorState, new() where U : BaseLabelEditorModel<T>, new()
    {
        #region Implementing IDisposable

        /// <summary>
        /// Occurs when the object is disposing.
        /// </summary>
        public event EventHandler<EventArgs> Disposing;

        /// <summary>
        /// Occurs when the object is disposed.
        /// </summary>
        public event EventHandler<EventArgs> Disposed;
        #endregion

        #region Member Variables

        /// <summary>
        /// model is the current MVC model for the editors <para/>
        /// It is a template class that implements the IDisposable
        /// </summary>
        protected U _model;

        /// <summary>
        /// label helper contains all the logic for the label operation that
        /// are needed by the view model layer like get a label from a command string
        /// </summary>
        private LabelHelper _labelHelper;

        /// <summary>
        /// holder for label colors <para/>
        /// this is changed by the Model's label editor when
        /// consumable/driver is changed
        /// </summary>
        private LabelColors _labelColors;

        /// <summary>
        /// holder for the highlight color
        /// </summary>
        private Brush _highlightBrush;

        /// <summary>
        /// warning line brush
        /// </summary>
        private Brush _warningLineBrush;

        /// <summary>
        /// This flag is set to true to indcate that the begin of a change is already done in the
        /// Begin edit dimenstion command.  We want to ignore the first begin in the mouse down event
        /// of a small increment arrow click.
        /// </summary>
        bool IsBeginChangeProperty = false;

        /// <summary>
        /// live view models that receive Esc through the single class command binding
        /// </summary>
        private static readonly List<WeakReference> _escTargets = new List<WeakReference>();

        #endregion

        #region Command Handlers
        /// <summary>
        /// holds the DelegateCommand for BeginDimensionChangeCommand
        /// </summary>
        private DelegateCommand _beginDimensionChangeCommand = null;

        /// <summary>
        /// holds the DelegateCommand for EndDimensionChangeCommand
        /// </summary>
        private DelegateCommand _endDimensionChangeCommand = null;

        /// <summary>
        /// holds the DelegateCommand for BeginCableDimensionChangeCommand
        /// </summary>
        private DelegateCommand _beginCableDimensionChangeCommand = null;

        /// <summary>
        /// holds the DelegateCommand for EndCableDimensionChangeCommand
        /// </summary>
        private DelegateCommand _endCableDimensionChangeCommand = null;

        /// <summary>
        /// holds the DelegateCommand for BeginTextEditorChangeCommand
        /// </summary>
        private DelegateCommand _beginTextEditorChangeCommand = null;

        /// <summary>
        /// holds the DelegateCommand for EndTextEditorChangeCommand
        /// </summary>
        private DelegateCommand _endTextEditorChangeCommand = null;

        /// <summary>
        /// holds the DelegateCommand for HelpBalloonClickCommand
        /// </summary>
        private DelegateCommand<string> _helpBalloonClick = null;

        /// <summary>
        /// holds the DelegateCommand for LDBIncompatibleCommand where a data container is used
        /// that is not compatible with the desired use case
        /// </summary>
        private DelegateCommand<InCompatibleDataSelectionEventArgs> _ldbIncompatibleCommand = null;

        #endregion

        /// <summary>
        /// indicate whether the error help balloon should be displayed or not
        /// </summary>
        private bool _showErrorHelpBalloon = false;

        /// <summary>
        /// the target help balloon to display the error help balloon next to
        /// </summary>
        private FrameworkElement _errorHelpBalloonTarget = null;

        /// <summary>
        /// error message to be displayed in the helpballoon
        /// </summary>
        private string _errorMessage;

        /// <summary>
        /// holds the DelegateCommand for SetAsDefaultCommand
        /// </summary>
        protected DelegateCommand _setAsDefaultCommand = null;

        /// <summary>
        /// this holds the viewmodel for the SetAsDefaultConfirm which is to be displayed in a dialog
        /// </summary>
        private SetAsDefaultViewModel _setAsDefaultConfirm = null;

        /// <summary>
        /// reference to the current popup in the Template Selector toggle
        /// </summary>
        private Popup _currentPopup;

        /// <summary>
        /// holds the DelegateCommand for ShowTemplateSelectorCommand
        /// </summary>
        private DelegateCommand<object> _showTemplateSelectorCommand = null;

        /// <summary>
        /// the current ruler unit in labeleditframe
        /// </summary>
        private Unit _rulerUnit;

        /// <summary>
        /// vertical tick marks collection
        /// </summary>
        protected ICollection<double> _vRulerChipCollection;

        /// <summary>
        /// horizontal tick marks collection
        /// </summary>
        protected ICollection<double> _hRulerChipCollection;

        /// <summary>
        /// the command fired when mouse moves over labeleditframe
        /// </summary>
        private DelegateCommand<LabelEditFrame> _labelEditFrameMouseMoveCommand = null;

        /// <summary>
        /// the command fired when mouse leave labeleditframe
        /// </summary>
        private DelegateCommand<object> _labelEditFrameMouseLeaveCommand = null;

        /// <summary>
        /// used to save the current label in a LabelTemplate format as an XML file
        /// </summary>
        private DelegateCommand _saveTemplateCommand;


        #region Constructor/Initialization
        /// <summary>
        /// the constructor for BaseLabelEditorViewModel
        /// need to register the event handler here
        /// </summary>
        public BaseLabelEditorViewModel()
        {
            // The services are resolved here, before any InitializeModel call, because
            // SubscribeToEvents and UnsubscribeToEvents need EventAggregator.
            this.EventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            this.InteractionService = ServiceLocator.Current.GetInstance<IUserInteractionService>();

            _escTargets.Add(new WeakReference(this));
        }

        static BaseLabelEditorViewModel()
        {
            // A class command binding applies to every Window, so Esc pressed in any window
            // reaches EscPressed of each live instance. That handler acts only when this instance's popup is open.
            CommandManager.RegisterClassCommandBinding(typeof(Window), new CommandBinding(AppCommands.ESCCommand, new ExecutedRoutedEventHandler(EscPressedForAll)));
        }

        /// <summary>
        /// True only while InitializeModel constructs U.
        /// </summary>
        protected bool ModelBeingCreated { get; set; }

        /// <summary>
        /// Method to create the _model and to wire it up to listen for changes in the model that changes
        /// bound properties in the view
        /// </summary>
        protected void InitializeModel()
        {
            // Detaches handlers from the previous model and the aggregator before _model is
            // replaced. Otherwise the old model keeps calling model_PropertyChanged, and a
            // repeated InitializeModel adds the aggregator subscriptions again.
            this.UnsubscribeToEvents();
            // This flag is true only while U's constructor runs. A BeginTextEditorChange that
            // arrives during that time is deferred instead of being sent to a model that is not
            // assigned yet.
            ModelBeingCreated = true;
            _model = new U();
            ModelBeingCreated = false;
            // This replays the deferred begin only after _model holds the new instance, so the
            // model that receives BeginBulkEditorStateChanges is the one that will later get the
            // matching end.
            if(CallBeginTextEditorChangeOnCreate)
            {
                // we got a request to call the Begin, but it was made before the model was created.
                // now that it is created, make the call.
                CallBeginTextEditorChangeOnCreate = false;
                BeginTextEditorChange();
            }
            // Subscribing after assignment hooks PropertyChanged on the new model.
            // SubscribeToEvents skips that hook while _model is null.
            this.SubscribeToEvents();


            // Tape colours and brushes are taken from the SKU once here. Later changes arrive
            // through ConsumableChanged.
            this.LabelColors = this._model.CassetteService.CurrentSKU.Colors;
            this.HighlightBrush = this._model.CassetteService.CurrentSKU.HighlightBrush;
            this.WarningLineBrush = this._model.CassetteService.CurrentSKU.WarningLineBrush;
        }

        /// <summary>
        /// Relays only the listed model property names to the view, under the same names. A model
        /// property that the view binds through this class must be added here, or the view never
        /// refreshes it.
        /// </summary>
        private void model_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            //ok. So, label editors pass the model up through inheritance. we need this to be visible in our view so
            //we have to define them here to pass back to base to fire off events in our usercontrol for being updated
            if (args.PropertyName == "CurrentLabel")
            {
                this.OnPropertyChanged("CurrentLabel");
            }
            else if (args.PropertyName == "CurrentRow")
            {
                this.OnPropertyChanged("CurrentRow");
            }
            else if (args.PropertyName == "ShowInContextHelp")
            {
                this.OnPropertyChanged("ShowInContextHelp");
            }
            else if (args.PropertyName == "EditorState")
            {
                this.OnPropertyChanged("EditorState");
            }
            else if (args.PropertyName == "MeasureUnit")
            {
                this.OnPropertyChanged("MeasureUnit");
            }
            else if (args.PropertyName == "DataMapping")
            {
                this.OnPropertyChanged("DataMapping");
            }
            //Add handling for changing the current column name - this needs to fire a 
            // property changed event to update the currentmouseover textbox in the view.
            else if (args.PropertyName == "CurrentColumnName")
            {
                this.OnPropertyChanged("CurrentColumnName");
            }
            else if (args.PropertyName == "CurrentMouseOverRowIndex")
            {
                this.OnPropertyChanged("CurrentMouseOverRowIndex");
            }
            else if (args.PropertyName == "SelectedObjects")
            {
                this.OnPropertyChanged("SelectedObjects");
            }
            else if (args.PropertyName == "SelectedTextContent")
            {
                this.OnPropertyChanged("SelectedTextContent");
            }
            else if (args.PropertyName == "DriverName")
            {
                this.OnPropertyChanged("DriverName");
            }
            else if (args.PropertyName == "IsDieCutTape")
            {
                this.OnPropertyChanged("IsDieCutTape");
            }
            else if (args.PropertyName == "LabelImageSource")
            {
                this.OnPropertyChanged("LabelImageSource");
            }
            else if (args.PropertyName == "IsCurrentLabelHasError")
            {
                this.OnPropertyChanged("IsCurrentLabelHasError");
            }
            else if (args.PropertyName == "TotalLabelErrorCountText")
            {
                this.OnPropertyChanged("TotalLabelErrorCountText");
            }
        }

        /// <summary>
        /// Must be dispose because we subscribe to events
        /// </summary>
        public virtual void Dispose()
        {
            // Disposing is raised while the model is still live. Handlers are removed before the
            // model is disposed so no event reaches a disposed model. Call this only once:
            // afterwards _model is null, and members that dereference it throw.
            OnDisposing();
            UnsubscribeToEvents();
            _escTargets.RemoveAll(r => !r.IsAlive || r.Target == this);
            this._model.Dispose();
            this._model = null;
            OnDisposed();
        }

        /// <summary>
        /// Called before disposing
        /// </summary>
        protected virtual void OnDisposing()
        {
            if (this.Disposing != null)
            {
                this.Disposing(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Called after disposing
        /// </summary>
        protected virtual void OnDisposed()
        {
            if (this.Disposed != null)
            {
                this.Disposed(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// the EventHandle when the event is subscrible to the EventAggregator
        /// </summary>
        protected virtual void SubscribeToEvents()
        {
            this.EventAggregator.GetEvent<DataTableChangedEvent>().Subscribe(DataTableChanged);
            this.EventAggregator.GetEvent<DataTableRowChangedEvent>().Subscribe(DataRowChanged);
            this.EventAggregator.GetEvent<ConsumableChangedEvent>().Subscribe(ConsumableChanged);
            this.EventAggregator.GetEvent<LabelTypeChangedEvent>().Subscribe(LabelTypeChanged);
            this.EventAggregator.GetEvent<ApplicationSettingChangedEvent>().Subscribe(AppSettingChanged);
            this.EventAggregator.GetEvent<DataTableRowValidationStatusChangedEvent>().Subscribe(DataTableRowValidationStatusChanged);
            this.EventAggregator.GetEvent<DataValidationProcessChangedEvent>().Subscribe(DataValidationProcessChanged);
            this.EventAggregator.GetEvent<DataRowErrorCountChangedEvent>().Subscribe(DataRowErrorCountChanged);

            // _model can be null here when subscribing before any model exists; only the
            // aggregator events are hooked then.
            if (this._model != null)
            {
                this._model.PropertyChanged += new PropertyChangedEventHandler(model_PropertyChanged);
            }
        }

        /// <summary>
        /// the EventHandle when the event has unsubscribed from the EventAggregator
        /// </summary>
        protected virtual void UnsubscribeToEvents()
        {
            if (this._model != null)
            {
                // A new delegate for the same target and method compares equal, so this removes
                // the handler added in SubscribeToEvents.
                this._model.PropertyChanged -= new PropertyChangedEventHandler(model_PropertyChanged);
            }

            this.EventAggregator.GetEvent<DataTableChangedEvent>().Unsubscribe(DataTableChanged);
            this.EventAggregator.GetEvent<DataTableRowChangedEvent>().Unsubscribe(DataRowChanged);
            this.EventAggregator.GetEvent<ConsumableChangedEvent>().Unsubscribe(ConsumableChanged);
            this.EventAggregator.GetEvent<LabelTypeChangedEvent>().Unsubscribe(LabelTypeChanged);
            this.EventAggregator.GetEvent<ApplicationSettingChangedEvent>().Unsubscribe(AppSettingChanged);
            this.EventAggregator.GetEvent<DataTableRowValidationStatusChangedEvent>().Unsubscribe(DataTableRowValidationStatusChanged);
            this.EventAggregator.GetEvent<DataValidationProcessChangedEvent>().Unsubscribe(DataValidationProcessChanged);
            this.EventAggregator.GetEvent<DataRowErrorCountChangedEvent>().Unsubscribe(DataRowErrorCountChanged);

        }
        #endregion

        #region LabelHelper
        /// <summary>
        /// Get the LabelHelper that was created in the class
        /// </summary>
        protected LabelHelper LabelHelper
        {
            // Created on first access and kept for the life of the view model.
            get
            {
                if (this._labelHelper == null)
                {
                    this._labelHelper = new LabelHelper();
                }

                return this._labelHelper;
            }
        }
        # endregion

        # region Interface
        /// <summary>
        /// Set in the constructor and used by every subscribe and unsubscribe call.
        /// </summary>
        protected IEventAggregator EventAggregator { get; set; }

        protected IUserInteractionService InteractionService { get; set; }
        #endregion

        #region public properties

        /// <summary>
        /// get the printable area in DIP unit
        /// </summary>
        public virtual Rect PrintableArea
        {
            get
            {
                return this._model.PrintableArea;
            }
        }

        /// <summary>
        /// get the current printer leader (left margin)
        /// </summary>
        public virtual double CurrentPrinterLeader
        {
            get
            {
                // The leader is the left printer margin in DIP; LabelEditFrameMouseMove adds it to
                // ruler positions for some tapes.
                return this._model.CurrentPrinterMargin.Left;
            }
        }

        /// <summary>
        /// get the current printer trailer (right margin)
        /// </summary>
        public double CurrentPrinterTrailer
        {
            get
            {
                return this._model.CurrentPrinterMargin.Right;
            }
        }

        /// <summary>
        /// the label image raw image source that will be
        /// used to display the label image
        /// </summary>
        public ImageSource LabelImageSource
        {
            get
            {
                return this._model.LabelImageSource;
            }
        }

        /// <summary>
        /// get the current label that we are at.  The editor will maintain its current position
        /// within its internal data structure, so all we have to do is get the current position
        /// from the internal data structure
        /// </summary>
        public int CurrentLabelText
        {
            get
            {
                // The model row index is zero-based and the UI count is one-based. Index 0 shows
                // as 1, and setting 5 selects index 4. This setter raises no notification; the
                // view refreshes the value from DataTableChanged and DataRowChanged.
                return this._model.CurrentRowIndex + 1;
            }

            set
            {
                this._model.CurrentRowIndex = value - 1;
            }
        }

        /// <summary>
        /// get the total of LabelText (ie the total number to display in the UI
        /// </summary>
        public int TotalLabelCountText
        {
            get
            {
                return this._model.NumberOfRows;
            }
        }

        /// <summary>
        /// inidcate the loading state is in an error state or not.
        /// </summary>
        public bool IsErrorLoading
        {
            get
            {
                // This and the other null-checked getters return false, 0 or null when there is no
                // model. The remaining members dereference _model and need an initialized model.
                return this._model != null && this._model.IsErrorLoading;
            }
        }

        /// <summary>
        /// get the current label with issue that we are at.  The editor will maintain its current position
        /// within its internal data structure, so all we have to do is get the current position
        /// from the internal data structure
        /// </summary>
        public int CurrentLabelWithIssueText
        {
            get
            {
                if (this._model != null)
                {
                    return this._model.CurrentLabelErrorIndex;
                }

                return 0;
            }
            set
            {
                this._model.CurrentLabelErrorIndex = value;
            }
        }

        /// <summary>
        /// get the total of LabelText (ie total no of labels with issue) to display in the UI
        /// </summary>
        public int TotalLabelErrorCountText
        {
            get
            {
                if (this._model != null)
                {
                    return this._model.TotalLabelErrorCountText;
                }

                return 0;
            }
        }

        /// <summary>
        /// Defines the Position of the Text and Graphic Editing balloons
        /// </summary>
        public Dictionary<Type, Point> FormattingBarLocations
        {
            get
            {
                return this._model.FormattingBarLocations;
            }
        }

        /// <summary>
        /// get the EditState for the current editor
        /// </summary>
        public T EditorState
        {
            get
            {
                // T derives from the EditorState class, so default(T) is null and this returns
                // null when there is no model.
                T label = default(T);

                if (this._model != null)
                {
                    label = this._model.EditorState;
                }

                return label;
            }
        }

        /// <summary>
        /// Property that can be bound to directly by controls that want to access the internal model and listen for property changed events
        /// </summary>
        public Label CurrentLabel
        {
            get
            {
                return this._model.CurrentLabel;
            }

            set
            {
                this._model.CurrentLabel = value;
                this.OnPropertyChanged("CurrentLabel");
            }
        }

        /// <summary>
        /// get the data mapping list for the current editor
        /// </summary>
        public DataMappingListCollection DataMapping
        {
            get
            {
                return this._model.DataMapping;
            }

            set
            {
                this._model.DataMapping = value;
                this.OnPropertyChanged("DataMapping");
            }
        }

        /// <summary>
        /// get the list of selected objects
        /// </summary>
        public SelectedObjectInfoCollection SelectedObjects
        {
            get
            {
                return this._model.SelectedObjects;
            }
        }

        /// <summary>
        /// get the selected text content that the text selection can access
        /// </summary>
        public SelectedTextInfoCollection SelectedTextContent
        {
            get
            {
                return this._model.SelectedTextContent;
            }
        }

        /// <summary>
        /// get the current row
        /// </summary>
        public DataRow CurrentRow
        {
            get
            {
                return this._model.CurrentRow;
            }
        }

        /// <summary>
        /// get or set the current column name
        /// </summary>
        public string CurrentColumnName
        {
            get
            {
                return this._model.CurrentColumnName;
            }

            set
            {
                try
                {
                    this._model.CurrentColumnName = value;
                    this.OnPropertyChanged("CurrentColumnName");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// get or set the current mouse over row index
        /// </summary>
        public int CurrentMouseOverRowIndex
        {
            get
            {
                return this._model.CurrentMouseOverRowIndex;
            }

            set
            {
                this._model.CurrentMouseOverRowIndex = value;
                this.OnPropertyChanged("CurrentMouseOverRowIndex");
            }
        }

        /// <summary>
        /// gets or sets ShowInContextHelp
        /// </summary>
        public bool ShowInContextHelp
        {
            get
            {
                return this._model.ShowInContextHelp;
            }

            set
            {
                this._model.ShowInContextHelp = value;
                this.OnPropertyChanged("ShowInContextHelp");
            }
        }

        /// <summary>
        /// get the current tapetype for the current editor
        /// </summary>
        public bool IsDieCutTape
        {
            get
            {
                return this._model.IsDieCutTape;
            }

            set
            {
                this._model.IsDieCutTape = value;
                this.OnPropertyChanged("IsDieCutTape");
            }
        }

        /// <summary>
        /// get the label type for the current editor
        /// </summary>
        public ILabelType LabelType
        {
            get
            {
                return this._model.LabelType;
            }
        }

        /// <summary>
        /// indicate whether the data grid panel is enabled / visible or not in the UI
        /// </summary>
        public bool DataGridEnabled
        {
            get
            {
                return this.LabelType.SupportsDataGrid;
            }
        }

        /// <summary>
        /// get the measure unit for the current editor
        /// </summary>
        public MeasureUnits MeasureUnit
        {
            // Reading MeasureUnit also sets RulerUnit: English gives inches and any other unit
            // gives centimetres. Each read therefore raises PropertyChanged for RulerUnit,
            // including reads made through Increment and LabelEditFrameMouseMove.
            get
            {
                if (this._model.MeasureUnit == MeasureUnits.English)
                {
                    this.RulerUnit = Unit.Inch;
                }
                else
                {
                    this.RulerUnit = Unit.Cm;
                }

                return this._model.MeasureUnit;
            }
        }

        /// <summary>
        /// Viewmodel will need to provide the individual view model classes with the correct increment used in the vertical slider
        /// </summary>
        public double Increment
        {
            get
            {
                // Increments are in twips and depend on the measure unit. AppSettingChanged raises
                // "Increment" when the measure unit setting changes.
                if (this.MeasureUnit == MeasureUnits.English)
                {
                    return Constants.INCREMENT_ENGLISH_TWIPS;
                }
                return Constants.INCREMENT_METRIC_TWIPS;
            }
        }


        /// <summary>
        /// gets the label colors as defined in the current sku
        /// </summary>
        public LabelColors LabelColors
        {
            get
            {
                return this._labelColors;
            }

            set
            {
                this._labelColors = value;
                this.OnPropertyChanged("LabelColors");
            }
        }

        /// <summary>
        /// get or set the current drop type
        /// </summary>
        public string CurrentDropType
        {
            get
            {
                return this._model.CurrentDropType;
            }

            set
            {
                this._model.CurrentDropType = value;
            }

        }

        /// <summary>
        /// the shaddow color for the label
        /// </summary>
        public Color LabelShadowColor
        {
            get
            {
                // On a black label background a black shadow would not show, so dark grey is used
                // instead. This needs LabelColors to be set.
                if (this.LabelColors.BackgroundColor == Colors.Black)
                {
                    return Colors.DarkGray;
                }
                else
                {
                    return Colors.Black;
                }
            }
        }

        /// <summary>
        /// get the current driver name
        /// </summary>
        public string DriverName
        {
            get
            {
                return this._model.DriverName;
            }
        }

        /// <summary>
        /// get the current highlight color for the label
        /// </summary>
        public Brush HighlightBrush
        {
            get
            {
                return this._highlightBrush;
            }
            set
            {
                this._highlightBrush = value;
                this.OnPropertyChanged("HighlightBrush");
            }
        }

        /// <summary>
        /// the brush for the line that is warning user the textobject is too long
        /// </summary>
        public Brush WarningLineBrush
        {
            get
            {
                return this._warningLineBrush;
            }
            set
            {
                this._warningLineBrush = value;
                this.OnPropertyChanged("WarningLineBrush");
            }
        }

        /// <summary>
        /// Determine if we are in the process of "Beginning a bulk edit"
        /// </summary>
        public bool IsBeginChange
        {
            // Only BeginDimensionChange and EndDimensionChange change this flag. The cable and
            // text editor commands leave it as it is.
            get { return IsBeginChangeProperty; }
            set
            {
                IsBeginChangeProperty = value;
                OnPropertyChanged("IsBeginChange");
            }
        }

        #endregion

        #region Command Handlers
        /// <summary>
        /// the command method for the BeginDimensionChange is called when mouse click large increment
        /// </summary>
        public ICommand BeginDimensionChangeCommand
        {
            get
            {
                if(this._beginDimensionChangeCommand == null)
                {
                    this._beginDimensionChangeCommand = new DelegateCommand(BeginDimensionChange);
                }

                return this._beginDimensionChangeCommand;
            }
        }

        /// <summary>
        /// Opens a bulk edit on the model, which EndDimensionChange closes. IsBeginChange stays
        /// true in between so views can skip a second begin from the mouse-down of a small
        /// increment click.
        /// </summary>
        private void BeginDimensionChange()
        {
            this._model.BeginBulkEditorStateChanges();
            this.IsBeginChange = true;
        }

        /// <summary>
        /// the command method for the EndDimensionChange is called when mouse click small increment
        /// </summary>
        public ICommand EndDimensionChangeCommand
        {
            get
            {
                if(this._endDimensionChangeCommand == null)
                {
                    this._endDimensionChangeCommand = new DelegateCommand(EndDimensionChange);
                }

                return this._endDimensionChangeCommand;
            }
        }

        private void EndDimensionChange()
        {
            this._model.EndBulkEditorStateChanges();
            this.IsBeginChange = false;
        }

        /// <summary>
        /// the command method for the BeginDimensionChange is called when mouse click large increment
        /// for cable printing
        /// </summary>
        public ICommand BeginCableDimensionChangeCommand
        {
            get
            {
                if(this._beginCableDimensionChangeCommand == null)
                {
                    this._beginCableDimensionChangeCommand = new DelegateCommand(BeginCableDimensionChange);
                }

                return this._beginCableDimensionChangeCommand;
            }
        }

        /// <summary>
        /// Does nothing when there is no model; the same applies to EndCableDimensionChange and
        /// EndTextEditorChange.
        /// </summary>
        private void BeginCableDimensionChange()
        {
            if (this._model != null)
            {
                this._model.BeginBulkEditorStateChanges();
            }
        }

        /// <summary>
        /// the command method for the EndDimensionChange is called when mouse click small increment
        /// for cable printing
        /// </summary>
        public ICommand EndCableDimensionChangeCommand
        {
            get
            {
                if(this._endCableDimensionChangeCommand == null)
                {
                    this._endCableDimensionChangeCommand = new DelegateCommand(EndCableDimensionChange);
                }

                return this._endCableDimensionChangeCommand;
            }
        }

        private void EndCableDimensionChange()
        {
            if (this._model != null)
            {
                this._model.EndBulkEditorStateChanges();
            }
        }

        /// <summary>
        /// the command method for the BeginTextEditorDimensionChange is called when mouse click large increment
        /// </summary>
        public ICommand BeginTextEditorChangeCommand
        {
            get
            {
                if(this._beginTextEditorChangeCommand == null)
                {
                    this._beginTextEditorChangeCommand = new DelegateCommand(BeginTextEditorChange);
                }

                return this._beginTextEditorChangeCommand;
            }
        }

        // Internal flag to indicate whether we need to call the Begin as soon as the model is created
        private bool CallBeginTextEditorChangeOnCreate { get; set; }

        /// <summary>
        /// Defers the begin while the model is being created (see InitializeModel). Outside
        /// creation it needs an existing model.
        /// </summary>
        private void BeginTextEditorChange()
        {
            // The deferred call is run by InitializeModel once _model is assigned, and the flag is
            // cleared there.
            if(ModelBeingCreated)
            {
                CallBeginTextEditorChangeOnCreate = true;
                return;
            }
            
            this._model.BeginBulkEditorStateChanges();
        }

        /// <summary>
        /// the command method for the EndTextEditorDimensionChange is called when mouse click small increment
        /// </summary>
        public ICommand EndTextEditorChangeCommand
        {
            get
            {
                if(this._endTextEditorChangeCommand == null)
                {
                    this._endTextEditorChangeCommand = new DelegateCommand(EndTextEditorChange);
                }

                return this._endTextEditorChangeCommand;
            }
        }

        private void EndTextEditorChange()
        {
            if (this._model != null)
            {
                this._model.EndBulkEditorStateChanges();
            }
        }

        /// <summary>
        /// the command method for the HelpBalloonClick is called when mouse click the balloon
        /// </summary>
        public ICommand HelpBalloonClickCommand
        {
            get
            {
                if (this._helpBalloonClick == null)
                {
                    this._helpBalloonClick = new DelegateCommand<string>(HelpBalloonClick);
                }

                return this._helpBalloonClick;
            }
        }

        /// <summary>
        /// Hiding is recorded in the model per element name, and DisplayErrorMsgHelpBalloon checks
        /// that record before showing the balloon.
        /// </summary>
        private void HelpBalloonClick(string elementName)
        {
            this._model.HideBalloon(elementName);
        }

        /// <summary>
        /// Gets the command to be executed when a incompatible data item is selected
        /// </summary>
        public ICommand InCompatibleDataCommand
        {
            get
            {
                if(this._ldbIncompatibleCommand == null)
                {
                    this._ldbIncompatibleCommand = new DelegateCommand<InCompatibleDataSelectionEventArgs>(DisplayErrorMsgHelpBalloon);
                }

                return this._ldbIncompatibleCommand;
            }
        }

        /// <summary>
        /// displays the error message in the helpballoon
        /// </summary>
        /// <param name="args"></param>
        private void DisplayErrorMsgHelpBalloon(InCompatibleDataSelectionEventArgs args)
        {
            // The message is stored every time. The balloon is shown only when the user has not
            // hidden it for this element and the current SKU is not die-cut. args.OriginalSource
            // must be a FrameworkElement, or the cast throws.
            this.HelpBalloonErrorMessage = args.Message;

            //if't not hidden && the sku does not support DE
            if (!this._model.IsBalloonHidden(args.ElementName) && (!this._model.CassetteService.CurrentSKU.IsDieCut))
            {
                //let the helpballon be near the orignal source (ldb: selected barcode) that gives the incompatible data message
                this.ErrorHelpBalloonTarget = (FrameworkElement)args.OriginalSource;
                // The target is set before ShowErrorHelpBalloon so the balloon is already anchored
                // when the view opens it.
                this.ShowErrorHelpBalloon = true;
            }
        }

        /// <summary>
        /// indicate whether the error help balloon should be displayed or not
        /// </summary>
        public bool ShowErrorHelpBalloon
        {
            get
            {
                return this._showErrorHelpBalloon;
            }

            set
            {
                this._showErrorHelpBalloon = value;
                this.OnPropertyChanged("ShowErrorHelpBalloon");
            }
        }

        /// <summary>
        /// get or set the target element name to display the error help balloon next to
        /// </summary>
        public FrameworkElement ErrorHelpBalloonTarget
        {
            get
            {
                return this._errorHelpBalloonTarget;
            }

            set
            {
                this._errorHelpBalloonTarget = value;
                this.OnPropertyChanged("ErrorHelpBalloonTarget");
            }
        }

        /// <summary>
        /// get or set the current error message to be displayed in the balloon
        /// </summary>
        public string HelpBalloonErrorMessage
        {
            get
            {
                return this._errorMessage;
            }

            set
            {
                this._errorMessage = value;
                this.OnPropertyChanged("HelpBalloonErrorMessage");
            }
        }

        /// <summary>
        /// get whether the current label has error or not
        /// </summary>
        public bool IsCurrentLabelHasError
        {
            get { return this._model != null && this._model.IsCurrentLabelHasError; }
        }

        /// <summary>
        /// Command handler for the set as default command
        /// </summary>
        public ICommand SetAsDefaultCommand
        {
            get
            {
                if(this._setAsDefaultCommand == null)
                {
                    this._setAsDefaultCommand = new DelegateCommand(SetAsDefaultAction);
                }

                return this._setAsDefaultCommand;
            }
        }

        /// <summary>
        /// Created on first use and reused for every confirmation; SetAsDefaultAction sets
        /// LabelEditorName again on each call.
        /// </summary>
        protected SetAsDefaultViewModel SetAsDefaultConfirm
        {
            get
            {
                if(this._setAsDefaultConfirm == null)
                {
                    this._setAsDefaultConfirm = new SetAsDefaultViewModel();
                }

                return this._setAsDefaultConfirm;
            }
        }

        /// <summary>
        /// the action to perform when user click set as default when label editor button
        /// </summary>
        protected virtual void SetAsDefaultAction()
        {

            SetAsDefaultConfirm.LabelEditorName = this._model.LabelName;
            // Only an explicit true saves; false or null from the dialog leaves the default
            // unchanged.
            bool? result = this._model.UserInteractionService.ShowDialogWindow(SetAsDefaultConfirm);

            if(result == true)
            {
                this._model.SaveLabelAsDefault();
            }
        }

        /// <summary>
        /// Command handler for the show template selector command
        /// </summary>
        public ICommand ShowTemplateSelectorCommand
        {
            get
            {
                if(this._showTemplateSelectorCommand == null)
                {
                    // The command is enabled only when the model has at least one template.
                    // CanShowTemplateSelector reads _model, so the model must exist whenever the
                    // view queries CanExecute.
                    this._showTemplateSelectorCommand = new DelegateCommand<object>(ShowTemplateSelector, CanShowTemplateSelector);
                }

                return this._showTemplateSelectorCommand;
            }
        }

        /// <summary>
        /// The default gives the popup no content; derived editors return their template selector.
        /// </summary>
        protected virtual object GetTemplateSelectorContent()
        {
            return null;
        }

        protected virtual void HandleTemplateSelectorClosed()
        {
        }

        /// <summary>
        /// Setting IsOpen to false raises Closed, which resets the toggle through
        /// _currentPopup_Closed.
        /// </summary>
        protected void CloseTemplatePopup()
        {
            if (this._currentPopup != null)
            {
                this._currentPopup.IsOpen = false;
            }
        }

        /// <summary>
        /// Popup some kind of window with the possible templates to select.  Currently, MVC is going include all
        /// controls in a single class, so they will plan on using a popup window control to house a usercontrol
        /// to contain the thumbnails
        /// </summary>
        /// <param name="param"></param>
        private void ShowTemplateSelector(object param)
        {
            // param must be a UIElement here, and _currentPopup_Closed later treats the popup's
            // placement target as a ToggleButton.
            UIElement ele = param as UIElement;

            // Disables hit testing so the toggle cannot be clicked while the popup is open;
            // _currentPopup_Closed turns it back on.
            ele.IsHitTestVisible = false;

            // The wait cursor covers building the content and opening the popup, and ends when the
            // using block exits.
            using (new WaitCursor())
            {
                object content = this.GetTemplateSelectorContent();

                this._currentPopup = this.InteractionService.ShowPopup(ele, PlacementMode.Bottom, content, true);
                // Esc also closes the popup through this attached property, besides the
                // class-level Esc binding.
                this._currentPopup.SetValue(PopupProperties.CloseOnEscProperty, true);

                // Each call attaches the handler again, so the handler detaches itself when the
                // popup closes.
                this._currentPopup.Closed += _currentPopup_Closed;
            }
        }

        /// <summary>
        /// Checks to see if the template selector command can be executed or not
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private bool CanShowTemplateSelector(object param)
        {
            return this._model.TemplateCount > 0;
        }

        /// <summary>
        /// this is the callback that would be called form the template to before being loaded
        /// onto the label
        /// </summary>
        /// <param name="obj">object is template to be ported to the label editor canvas</param>
        /// <returns></returns>
        private bool ValidateTemplate(object obj)
        {
            // An argument that is not a LabelTemplate reaches the model as null.
            LabelTemplate template = obj as LabelTemplate;

            return (this._model.ValidateTemplate(template));
        }

        /// <summary>
        /// Event handler for when the popup is closed, this needs to reset the tooglebutton.
        /// </summary>
        private void _currentPopup_Closed(object sender, EventArgs e)
        {
            (this._currentPopup.PlacementTarget as ToggleButton).IsChecked = false;
            (this._currentPopup.PlacementTarget as ToggleButton).IsHitTestVisible = true;

            // Detaching here keeps one handler per opened popup. The toggle has already been
            // unchecked and made clickable again above.
            this._currentPopup.Closed -= _currentPopup_Closed;

            // Derived editors react here, after the toggle has been reset.
            HandleTemplateSelectorClosed();
        }

        /// <summary>
        /// Event handler for when the datatable is changed
        /// </summary>
        /// <param name="changes"></param>
        private void DataTableChanged(DataTableChanges changes)
        {
            // A table change can alter the row count, the position and the error total, so all
            // three are refreshed.
            this.OnPropertyChanged("CurrentLabelText");
            this.OnPropertyChanged("TotalLabelCountText");
            this.OnPropertyChanged("TotalLabelErrorCountText");
        }

        /// <summary>
        /// Event handler for when the datarow is changed
        /// </summary>
        /// <param name="dt"></param>
        private void DataRowChanged(DataRow dt)
        {
            // A row change refreshes only the position and the total; error counts are refreshed
            // by the validation events.
            this.OnPropertyChanged("CurrentLabelText");
            this.OnPropertyChanged("TotalLabelCountText");

        }

        private void DataTableRowValidationStatusChanged(List<DataRow> ListOfInvalidRows)
        {
            // Validation results change the error total, the error position and the current
            // label's error state together.
            this.OnPropertyChanged("TotalLabelErrorCountText");
            this.OnPropertyChanged("CurrentLabelWithIssueText");
            this.OnPropertyChanged("IsCurrentLabelHasError");
        }

        /// <summary>
        /// Event notificaiton that validation is in progress for this LDE
        /// </summary>
        /// <param name="isProcessChanged"></param>
        private void DataValidationProcessChanged(bool isProcessChanged)
        {
            this.OnPropertyChanged("IsErrorLoading");
        }

        /// <summary>
        /// Event notification that this row value has been changed in the model
        /// </summary>
        /// <param name="eRowIndex"></param>
        private void DataRowErrorCountChanged(int eRowIndex)
        {
            this.OnPropertyChanged("CurrentLabelWithIssueText");
        }

        /// <summary>
        /// Event handler for when the consumable is changed
        /// </summary>
        /// <param name="sku"></param>
        private void ConsumableChanged(IConsumable sku)
        {
            // Only IDZConsumable carries colours and brushes. Any other consumable, or null, keeps
            // the current ones.
            if (sku != null && sku is IDZConsumable)
            {
                IDZConsumable newSku = sku as IDZConsumable;

                this.LabelColors = newSku.Colors;
                this.HighlightBrush = newSku.HighlightBrush;
                this.WarningLineBrush = newSku.WarningLineBrush;
            }
        }

        /// <summary>
        /// Event when the label type changes
        /// </summary>
        /// <param name="type"></param>
        private void LabelTypeChanged(ILabelType type)
        {
            if(this._model != null)
            {
                // Cached template data belongs to the previous label type, so it is cleared.
                this._model.ClearTemplateDataCache();
            }
        }

        /// <summary>
        /// event handler for when the application setting is changed
        /// </summary>
        private void AppSettingChanged(string s)
        {
            // s must not be null. Only the measure unit setting affects this class here;
            // MeasureUnit itself is relayed from the model by model_PropertyChanged.
            if (s.Equals(SettingsKeys.MEASURE_UNIT))
            {
                this.OnPropertyChanged("Increment");
            }
        }
        #endregion

        #region Extended Toolkit

        # region dependency property
        /// <summary>
        /// the current ruler unit in ruler
        /// </summary>
        public Unit RulerUnit
        {
            get
            {
                return this._rulerUnit;
            }
            set
            {
                this._rulerUnit = value;
                this.OnPropertyChanged("RulerUnit");
            }
        }

        /// <summary>
        /// Vertical tick marks collection
        /// </summary>
        public virtual ICollection<double> VRulerChipCollection
        {
            get
            {
                return this._vRulerChipCollection;
            }
            set
            {
                this._vRulerChipCollection = value;
                this.OnPropertyChanged("VRulerChipCollection");
            }
        }

        /// <summary>
        /// Horizontal tick marks collection
        /// </summary>
        public virtual ICollection<double> HRulerChipCollection
        {
            get
            {
                return this._hRulerChipCollection;
            }
            set
            {
                this._hRulerChipCollection = value;
                this.OnPropertyChanged("HRulerChipCollection");
            }
        }
        #endregion

        /// <summary>
        /// command to execute when mouse moves over labelEditFrame
        /// </summary>
        public ICommand LabelEditFrameMouseMoveCommand
        {
            get
            {
                if (this._labelEditFrameMouseMoveCommand == null)
                {
                    this._labelEditFrameMouseMoveCommand = new DelegateCommand<LabelEditFrame>(LabelEditFrameMouseMove);
                }

                return this._labelEditFrameMouseMoveCommand;
            }
        }

        /// <summary>
        /// Shows ruler chips for the frame under the mouse, in inches for English units and
        /// centimetres otherwise. With a selection (manipulatebounds not empty) each ruler gets
        /// three chips, at the start, middle and end of the bounds. Without a selection each ruler
        /// gets one chip, at the mouse position. A null frame leaves the current chips in place.
        /// </summary>
        private void LabelEditFrameMouseMove(LabelEditFrame lef)
        {
            if (lef == null)
            {
                return;
            }

            //the reference to the labelEditFrame's CanvasNavigationBar
            CanvasNavigationBar cnb = VisualTreeHelper.GetParent(lef) as CanvasNavigationBar;

            //the translatePoint of current mouse point to the labelEditFrame's CanvasNavigationBar
            Point tranPoint = lef.TranslatePoint(new Point(0, 0), cnb);

            ObservableCollection<double> hSet = new ObservableCollection<double>();
            ObservableCollection<double> vSet = new ObservableCollection<double>();

            MeasureUnits measureUnit = this.MeasureUnit;

            // Rect.Empty marks "no selection". Any real bounds, even zero-sized ones, take the
            // three-chip path.
            if (lef.manipulatebounds != Rect.Empty)
            {
                //translate the output to measure unit
                double tHLeft = (measureUnit == MeasureUnits.English) ? DipHelper.DipToInch(lef.manipulatebounds.X) : DipHelper.DipToCm(lef.manipulatebounds.X);
                double tHRight = (measureUnit == MeasureUnits.English) ? (tHLeft + DipHelper.DipToInch(lef.manipulatebounds.Width)) : (tHLeft + DipHelper.DipToCm(lef.manipulatebounds.Width));
                // The middle is halfway between start and end. With English units and bounds X =
                // 48, Width = 96 DIP (96 DIP per inch): left 0.5 in, right 1.5 in, middle 1.0 in.
                double tHMiddle = tHLeft + (tHRight - tHLeft) / 2;

                double tVTop = (measureUnit == MeasureUnits.English) ? DipHelper.DipToInch(lef.manipulatebounds.Y) : DipHelper.DipToCm(lef.manipulatebounds.Y);
                double tVBottom = (measureUnit == MeasureUnits.English) ? (tVTop + DipHelper.DipToInch(lef.manipulatebounds.Height)) : (tVTop + DipHelper.DipToCm(lef.manipulatebounds.Height));
                double tVMiddle = tVTop + (tVBottom - tVTop) / 2;

                // The printer leader is added only when the SKU is not die-cut, the label is a
                // DieCutLabel and the label type's display name is not "Patch Panel". In every
                // other case the chips sit at the raw converted positions.
                if (!this._model.CassetteService.CurrentSKU.IsDieCut && this.CurrentLabel is DieCutLabel && this.LabelType.DisplayName != "Patch Panel")
                {
                    // rightMargin holds CurrentPrinterLeader, which is
                    // _model.CurrentPrinterMargin.Left, converted to the same unit as the bounds.
                    double rightMargin = (measureUnit == MeasureUnits.English) ? DipHelper.DipToInch(this.CurrentPrinterLeader) : DipHelper.DipToCm(this.CurrentPrinterLeader);

                    // In landscape the leader shifts the horizontal chips and in portrait the
                    // vertical ones. For example, a 24 DIP leader with English units adds 0.25 in
                    // to each chip on that axis.
                    if (this.CurrentLabel.PaperOrientation == PaperOrientation.Landscape)
                    {
                        hSet.Add(tHLeft + rightMargin);
                        hSet.Add(tHMiddle + rightMargin);
                        hSet.Add(tHRight + rightMargin);

                        vSet.Add(tVTop);
                        vSet.Add(tVMiddle);
                        vSet.Add(tVBottom);
                    }
                    else
                    {
                        hSet.Add(tHLeft);
                        hSet.Add(tHMiddle);
                        hSet.Add(tHRight);

                        vSet.Add(tVTop + rightMargin);
                        vSet.Add(tVMiddle + rightMargin);
                        vSet.Add(tVBottom + rightMargin);
                    }
                }
                else
                {
                    hSet.Add(tHLeft);
                    hSet.Add(tHMiddle);
                    hSet.Add(tHRight);


                    vSet.Add(tVTop);
                    vSet.Add(tVMiddle);
                    vSet.Add(tVBottom);
                }
            }
            else
            {
                double tHMiddle = 0;
                double tVMiddle = 0;

                LabelInfo info = this._model.CassetteService.CurrentSKU.LabelInfo;
                // The mouse position is relative to the frame itself, so the single chip follows
                // the same origin as manipulatebounds.
                Point mouseCurrentPosition = Mouse.GetPosition(lef);
                // This uses the same leader rule and orientation split as the selection branch
                // above, so the single chip lines up with the three-chip case.
                if (!this._model.CassetteService.CurrentSKU.IsDieCut && this.CurrentLabel is DieCutLabel && this.LabelType.DisplayName != "Patch Panel")
                {
                    if (this.CurrentLabel.PaperOrientation == PaperOrientation.Landscape)
                    {
                        tHMiddle = (measureUnit == MeasureUnits.English) ? (DipHelper.DipToInch(mouseCurrentPosition.X) + DipHelper.DipToInch(this.CurrentPrinterLeader)) : (DipHelper.DipToCm(mouseCurrentPosition.X) + DipHelper.DipToCm(this.CurrentPrinterLeader));
                        tVMiddle = (measureUnit == MeasureUnits.English) ? (DipHelper.DipToInch(mouseCurrentPosition.Y)) : (DipHelper.DipToCm(mouseCurrentPosition.Y));
                    }
                    else
                    {
                        tHMiddle = (measureUnit == MeasureUnits.English) ? (DipHelper.DipToInch(mouseCurrentPosition.X)) : (DipHelper.DipToCm(mouseCurrentPosition.X));
                        tVMiddle = (measureUnit == MeasureUnits.English) ? (DipHelper.DipToInch(mouseCurrentPosition.Y) + DipHelper.DipToInch(this.CurrentPrinterLeader)) : (DipHelper.DipToCm(mouseCurrentPosition.Y) + DipHelper.DipToCm(this.CurrentPrinterLeader));
                    }
                }
                else
                {
                    tHMiddle = (measureUnit == MeasureUnits.English) ? (DipHelper.DipToInch(mouseCurrentPosition.X)) : (DipHelper.DipToCm(mouseCurrentPosition.X));
                    tVMiddle = (measureUnit == MeasureUnits.English) ? (DipHelper.DipToInch(mouseCurrentPosition.Y)) : (DipHelper.DipToCm(mouseCurrentPosition.Y));
                }

                hSet.Add(tHMiddle);
                vSet.Add(tVMiddle);
            }

            // New collections are assigned on every move rather than edited in place, so the
            // setters always raise PropertyChanged and bound rulers pick up the new instance.
            this.HRulerChipCollection = hSet;
            this.VRulerChipCollection = vSet;
        }

        /// <summary>
        /// command to execute when mouse leave labelEditFrame
        /// </summary>
        public ICommand LabelEditFrameMouseLeaveCommand
        {
            get
            {
                if (this._labelEditFrameMouseLeaveCommand == null)
                {
                    this._labelEditFrameMouseLeaveCommand = new DelegateCommand<object>(LabelEditFrameMouseLeave);
                }

                return this._labelEditFrameMouseLeaveCommand;
            }
        }

        private void LabelEditFrameMouseLeave(object obj)
        {
            // Bound rulers first receive an empty collection and then null; each assignment raises
            // its own PropertyChanged.
            this.HRulerChipCollection = new ObservableCollection<double>();
            this.VRulerChipCollection = new ObservableCollection<double>();

            this.HRulerChipCollection = null;
            this.VRulerChipCollection = null;
        }

        /// <summary>
        /// when an ESC button is pressed, the templatepopup and openlabel popup will be closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected void EscPressed(object sender, ExecutedRoutedEventArgs args)
        {
            //close openlabel/templatelabel popup
            if (this._currentPopup != null && this._currentPopup.IsOpen)
            {
                // Closing raises Closed, so the toggle is reset the same way as on any other
                // close.
                this._currentPopup.IsOpen = false;
            }
        }

        private static void EscPressedForAll(object sender, ExecutedRoutedEventArgs args)
        {
            _escTargets.RemoveAll(r => !r.IsAlive);
            foreach (WeakReference r in _escTargets.ToList())
            {
                BaseLabelEditorViewModel<T, U> vm = r.Target as BaseLabelEditorViewModel<T, U>;
                if (vm != null)
                {
                    vm.EscPressed(sender, args);
                }
            }
        }

        /// <summary>
        /// used to save the current label in a LabelTemplate format as an XML file
        /// </summary>
        public ICommand SaveTemplateCommand
        {
            get
            {
                if(this._saveTemplateCommand == null)
                {
                    this._saveTemplateCommand = new DelegateCommand(SaveTemplate);
                }

                return this._saveTemplateCommand;
            }
        }

        private void SaveTemplate()
        {
            // Only .xml files are offered, and nothing is written unless the dialog returns true.
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "xml files (*.xml)|*.xml";
            bool? res = dlg.ShowDialog();

            if (res == true)
            {
                // XmlWriter.Create replaces any file at that path. SaveFileDialog asks before
                // overwriting by default.
                using (XmlWriter writer = System.Xml.XmlWriter.Create(dlg.FileName))
                {
                    // WriteXml writes only the template's content, so the wrapping LabelTemplate
                    // element is opened and closed around it here.
                    writer.WriteStartElement("LabelTemplate");
                    // This saves the template service's current template, not state held by
                    // _model.
                    ServiceLocator.Current.GetInstance<ITemplateService>().CurrentTemplate.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
        }

        #endregion
    }
}
