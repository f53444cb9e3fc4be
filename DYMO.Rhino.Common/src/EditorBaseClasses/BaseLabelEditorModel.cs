using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.HelperClasses;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.Settings;
using DYMO.Rhino.Common.Templates;
using DYMO.WPFCommon.Balloons;
using DYMO.WPFCommon.Controls;
using DYMO.WPFCommon.DataSourceClasses;
using DYMO.WPFCommon.Helpers;
using DYMO.WPFCommon.MVVM.Models;
using DYMO.WPFCommon.Utils;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using IConsumable = DYMO.DLS.Runtime.IConsumable;

namespace DYMO.Rhino.Common.EditorBaseClasses
{
    /// <summary>
    /// Base model for Label Editors
    /// </summary>
    public class BaseLabelEditorModel<T> : BaseModel, IDisposable
        where T : EditorState, new()
    {
        protected IEventAggregator _eventAggregator;
        private bool isHomePageToggled = false;
        private LabelHelper _labelHelper;
        private T _editorState;

        private bool _isDieCutTape;
        private Dictionary<System.Type, Point> _formattingBarLocations;

        #region Properties

        #region Help
        protected IHelpService HelpService { get; set; }
        #endregion

        //editor specific ies
        protected IEditorStateService EditorStateService { get; set; }

        protected ITemplateService TemplateService { get; set; }

        public IRhinoUserInteractionService UserInteractionService { get; set; }
        #endregion

        #region Protected Members

        protected InContextHelpDisplayChangeEvent InContextHelpDisplayChangeEvent { get; set; }

        protected EditorStateChangedEvent EditorStateChangedEvent { get; set; }

        protected LabelChangingEvent LabelChangingEvent { get; set; }
        protected LabelChangedEvent LabelChangedEvent { get; set; }
        protected LabelLayoutChangedEvent LabelLayoutChangedEvent { get; set; }

        protected DataMappingChangedEvent DataMappingChangedEvent { get; set; }
        protected DataTableRowChangedEvent DataTableRowChangedEvent { get; set; }
        protected DataTableChangedEvent DataTableChangedEvent { get; set; }


        protected ApplicationSettingChangedEvent ApplicationSettingChangedEvent { get; set; }

        protected LabelEditorChangeInitiatedEvent LabelEditorChangeInitiatedEvent { get; set; }

        protected OpenTemplateCreatorEvent OpenTemplateCreatorEvent { get; set; }

        //application services
        protected IApplicationSettings SettingsService { get; set; }
        protected IDYMOLogging Logger { get; set; }

        protected IJobFileService JobFileService { get; set; }

        protected LabelEditorSelectedColumnChangedEvent LabelEditorSelectedColumnChangedEvent { get; set; }

        protected CurrentMouseOverRowIndexChangedEvent CurrentMouseOverRowIndexChangedEvent { get; set; }

        protected CurrentDragTypeChangedEvent CurrentDragTypeChangedEvent { get; set; }

        protected ConsumableChangedEvent ConsumableChangedEvent { get; set; }

        protected PrinterChangedEvent PrinterChangedEvent { get; set; }

        protected HomePageToggledEvent HomePageToggledEvent { get; set; }

        protected HomePageClosedEvent HomePageClosedEvent { get; set; }

        #endregion

        #region Property members


        public ISKUService CassetteService
        {
            get;
            set;
        }

        /// <summary>
        /// The cassette service, under the name the editors read it by.
        /// </summary>
        public ISKUService ConsumableService
        {
            get { return CassetteService; }
        }


        public IDataMappingService DataMappingService
        {
            get;
            set;
        }

        public ILabelService LabelService
        {
            get;
            set;
        }

        protected IPrinterService PrinterService
        {
            get;
            set;
        }

        protected IEditorStateService StateService
        {
            get;
            set;
        }

        /// <summary>
        /// Undo service used for undo/redo functionality.
        /// </summary>
        protected IUndoService UndoService
        {
            get;
            set;
        }

        public IDataService DataService
        {
            get;
            set;
        }

        protected ILabelTypeService LabelTypeService
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public BaseLabelEditorModel()
        {
            //set defaults for the new label editor
            if (!DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                // Services are resolved only at runtime; in the designer every service property
                // stays null.
                CassetteService = ServiceLocator.Current.GetInstance<ISKUService>();
                PrinterService = ServiceLocator.Current.GetInstance<IPrinterService>();
                // Assigning EventAggregator also subscribes to every editor event through its
                // setter, so the aggregator must be set before anything publishes to this model.
                EventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
                StateService = ServiceLocator.Current.GetInstance<IEditorStateService>();
                UndoService = ServiceLocator.Current.GetInstance<IUndoService>();
                DataService = ServiceLocator.Current.GetInstance<IDataService>();
                LabelService = ServiceLocator.Current.GetInstance<ILabelService>();
                LabelTypeService = ServiceLocator.Current.GetInstance<ILabelTypeService>();
                DataMappingService = ServiceLocator.Current.GetInstance<IDataMappingService>();
                EditorStateService = ServiceLocator.Current.GetInstance<IEditorStateService>();

                HelpService = ServiceLocator.Current.GetInstance<IHelpService>();
                TemplateService = ServiceLocator.Current.GetInstance<ITemplateService>();

                SettingsService = ServiceLocator.Current.GetInstance<IApplicationSettings>();
                Logger = ServiceLocator.Current.GetInstance<IDYMOLogging>();

                JobFileService = ServiceLocator.Current.GetInstance<IJobFileService>();

                UserInteractionService = ServiceLocator.Current.GetInstance<IRhinoUserInteractionService>();
            }
            Logger.Info(string.Format("Initializing Model for {0}", typeof(T).ToString()));
            //pass on notifications for row change to viewmodels
            PropertyChanged += delegate(object o, PropertyChangedEventArgs a)
            {
                if (a.PropertyName == "CurrentRow")
                {
                    OnPropertyChanged("CurrentRowIndex");
                }
            };
            // The editor state must exist before the label is built, because overridden
            // initialization steps update their editor state.
            CreateEditorState();
            CreateInitialLabel();

        }

        private void CreateEditorState()
        {
            EditorState = new T();
        }

        /// <summary>
        /// This sets up the initial empty label, font etc.
        /// </summary>
        private void CreateInitialLabel()
        {
            // Special initializations before the initial label creation
            // Override PreLabelInitialization() for customer initializations
            PreLabelInitialization();

            // The actual initial creation of the label
            InitializeLabel();

            // Custom intializations after the initial label creation
            // Override PostLabelInitialization() for custom initializations
            PostLabelInitialization();
        }

        /// <summary>
        /// Custom initializations that happen before the very first time label is created.
        /// Default implementation is empty.
        /// </summary>
        protected virtual void PreLabelInitialization()
        {

        }

        /// <summary>
        /// In this default implementation we check whether there is saved information that we should
        /// apply to the initial label creation. If there is, then that information is used; If not,
        /// we use the driver to make the label.
        /// </summary>
        protected virtual void InitializeLabel()
        {
            //This routine makes sure that when we load up 
            //we load up default information if it is specified - 
            //either by sku or in the preferences.
            // Do the initial label creation, then apply the default template (blank)
            InitialCreateLabel();
            // Applies the saved default template, then rebuilds the label from it. If the template
            // is rejected with an ArgumentException, a plain label of the current type is created
            // instead.
            try
            {
                //get the current label template
                EditorState lt = TemplateService.SaveAsDefaultItem;

                //apply it
                TemplateService.ApplySetAsDefaultTemplate(lt);

                //create the label
                LabelService.CreateLabel();
            }
            catch (ArgumentException)
            {
                //usually an error in an IIN
                //fall back to recreating the label
                InitialCreateLabel();
            }
            //Overriden version of these function update their respective editor states
            UpdateLabelLayout();
        }

        /// <summary>
        /// Custom initializations that happen after the first time label has been created.
        /// The default implementation is empty.
        /// </summary>
        protected virtual void PostLabelInitialization()
        {

        }

        /// <summary>
        /// Here we just have the driver create the label of the current type.
        /// </summary>
        protected virtual void InitialCreateLabel()
        {
            LabelService.CreateLabel();
        }


        /// <summary>
        /// A number of actions need to be taken when this happens - 
        /// so we break it into its own routine.
        /// </summary>
        protected virtual void UpdateLabelLayout()
        {
            // Nothing to refresh or map until a label exists.
            if (CurrentLabel == null)
            {
                return;
            }
            //need to update pref with this when value changes
            LabelService.UpdateLabel();

            //if there is a dataset, match up the labelfields with the datafields, 
            //so that when we print our labels, our label fields will be filled in 
            //with the current data record value
            MapData();

            OnPropertyChanged("CurrentLabel");
        }

        public void Dispose()
        {
            Logger.Info(string.Format("Disposing model for {0}", typeof(T).ToString()));
            // Event subscriptions are released first, then the editor state's own subscriptions,
            // so no handler runs against a disposed model.
            this.UnSubscribeToEvents();
            this.EditorState.UnsubscibeFromEvents();
        }
        #region Members
        public ILabelType LabelType
        {
            get
            {
                return LabelTypeService.CurrentLabelType;
            }
        }



        public ImageSource LabelImageSource
        {
            get { return CassetteService.RelatedDZSKU.LabelImageSource; }
        }

        protected LabelHelper LabelHelper
        {
            get
            {
                // Created lazily on first use; a value set from outside replaces it.
                if (_labelHelper == null)
                {
                    _labelHelper = new LabelHelper();
                }
                return _labelHelper;
            }
            set { _labelHelper = value; }
        }

        protected IEventAggregator EventAggregator
        {
            get { return _eventAggregator; }
            set
            {
                _eventAggregator = value;
                // Every assignment subscribes again, so setting this more than once adds a second
                // set of handlers.
                SubscribeToEvents();
            }
        }
        #endregion

        #region Virtual Members

        protected virtual void SubscribeToEvents()
        {
            InContextHelpDisplayChangeEvent = EventAggregator.GetEvent<InContextHelpDisplayChangeEvent>();
            InContextHelpDisplayChangeEvent.Subscribe(HandleInContextHelpChanged);

            EditorStateChangedEvent = EventAggregator.GetEvent<EditorStateChangedEvent>();
            EditorStateChangedEvent.Subscribe(HandleEditorStateChangedEvent);

            // Only fetched here, never subscribed, so UnSubscribeToEvents does not touch it.
            LabelChangingEvent = EventAggregator.GetEvent<LabelChangingEvent>();

            LabelChangedEvent = EventAggregator.GetEvent<LabelChangedEvent>();
            LabelChangedEvent.Subscribe(HandleLabelChangedEvent);

            LabelLayoutChangedEvent = EventAggregator.GetEvent<LabelLayoutChangedEvent>();
            LabelLayoutChangedEvent.Subscribe(HandleLabelLayoutChangedEvent);

            LabelEditorSelectedColumnChangedEvent = EventAggregator.GetEvent<LabelEditorSelectedColumnChangedEvent>();
            LabelEditorSelectedColumnChangedEvent.Subscribe(HandleCurrentColumnChanged);

            CurrentMouseOverRowIndexChangedEvent = EventAggregator.GetEvent<CurrentMouseOverRowIndexChangedEvent>();
            CurrentMouseOverRowIndexChangedEvent.Subscribe(HandleCurrentMouseOverRowIndexChanged);

            DataMappingChangedEvent = _eventAggregator.GetEvent<DataMappingChangedEvent>();
            DataMappingChangedEvent.Subscribe(HandleDataMappingChanged);

            DataTableRowChangedEvent = _eventAggregator.GetEvent<DataTableRowChangedEvent>();
            DataTableRowChangedEvent.Subscribe(HandleRowChanged);

            DataTableChangedEvent = _eventAggregator.GetEvent<DataTableChangedEvent>();
            DataTableChangedEvent.Subscribe(HandleDataTableChanged);

            CurrentDragTypeChangedEvent = _eventAggregator.GetEvent<CurrentDragTypeChangedEvent>();
            CurrentDragTypeChangedEvent.Subscribe(CurrentDragTypeChanged);

            ApplicationSettingChangedEvent = _eventAggregator.GetEvent<ApplicationSettingChangedEvent>();
            ApplicationSettingChangedEvent.Subscribe(HandleApplicationSettingChanged);

            ConsumableChangedEvent = _eventAggregator.GetEvent<ConsumableChangedEvent>();
            ConsumableChangedEvent.Subscribe(HandleCassetteChanged);

            PrinterChangedEvent = _eventAggregator.GetEvent<PrinterChangedEvent>();
            PrinterChangedEvent.Subscribe(HandlePrinterChanged);

            LabelEditorChangeInitiatedEvent = _eventAggregator.GetEvent<LabelEditorChangeInitiatedEvent>();
            LabelEditorChangeInitiatedEvent.Subscribe(HandleEditorChanging);

            OpenTemplateCreatorEvent = _eventAggregator.GetEvent<OpenTemplateCreatorEvent>();
            OpenTemplateCreatorEvent.Subscribe(HandleOpenTemplateCreator);

            HomePageToggledEvent = _eventAggregator.GetEvent<HomePageToggledEvent>();
            HomePageToggledEvent.Subscribe(HomePageToggled);

            //wire up to unhook from events when we exit the app
            //we might want to use a weak event here.
            Application.Current.Exit += Current_Exit;

            HomePageClosedEvent = _eventAggregator.GetEvent<HomePageClosedEvent>();
            HomePageClosedEvent.Subscribe(HomePageClosed);

        }

        /// <summary>
        /// Must mirror SubscribeToEvents handler for handler; overrides that add subscriptions
        /// should remove them here as well.
        /// </summary>
        protected virtual void UnSubscribeToEvents()
        {
            InContextHelpDisplayChangeEvent.Unsubscribe(HandleInContextHelpChanged);
            EditorStateChangedEvent.Unsubscribe(HandleEditorStateChangedEvent);
            LabelChangedEvent.Unsubscribe(HandleLabelChangedEvent);
            LabelLayoutChangedEvent.Unsubscribe(HandleLabelLayoutChangedEvent);

            LabelEditorSelectedColumnChangedEvent.Unsubscribe(HandleCurrentColumnChanged);
            CurrentMouseOverRowIndexChangedEvent.Unsubscribe(HandleCurrentMouseOverRowIndexChanged);

            DataMappingChangedEvent.Unsubscribe(HandleDataMappingChanged);
            DataTableRowChangedEvent.Unsubscribe(HandleRowChanged);
            DataTableChangedEvent.Unsubscribe(HandleDataTableChanged);
            CurrentDragTypeChangedEvent.Unsubscribe(CurrentDragTypeChanged);

            ApplicationSettingChangedEvent.Unsubscribe(HandleApplicationSettingChanged);
            ConsumableChangedEvent.Unsubscribe(HandleCassetteChanged);
            PrinterChangedEvent.Unsubscribe(HandlePrinterChanged);

            LabelEditorChangeInitiatedEvent.Unsubscribe(HandleEditorChanging);

            OpenTemplateCreatorEvent.Unsubscribe(HandleOpenTemplateCreator);

            HomePageToggledEvent.Unsubscribe(HomePageToggled);
            
            HomePageClosedEvent.Unsubscribe(HomePageClosed);

            Application.Current.Exit -= Current_Exit;
        }

        /// <summary>
        /// Closing the home page resubscribes in-context help. Its handler still ignores changes
        /// while status is true.
        /// </summary>
        private void HomePageClosed(bool status)
        {
            isHomePageToggled = status;
            using (new WaitCursor())
            {
                InContextHelpDisplayChangeEvent.Subscribe(HandleInContextHelpChanged);
            }
        }

        /// <summary>
        /// While the home page is shown, in-context help changes are not received at all; they are
        /// subscribed again once it is hidden.
        /// </summary>
        private void HomePageToggled(bool status)
        {
            isHomePageToggled = status;
            using (new WaitCursor())
            {
                if (!status)
                {
                    InContextHelpDisplayChangeEvent.Subscribe(HandleInContextHelpChanged);
                }
                else
                {
                    InContextHelpDisplayChangeEvent.Unsubscribe(HandleInContextHelpChanged);
                }
            }
        }

        /// <summary>
        /// Updates the are ballons visible.  We want to allow the help service to 
        /// make changes to visibility - but we want our fancy tail balloon to appear
        /// disappear accordingly
        /// </summary>
        private void HandleInContextHelpChanged(bool bShow)
        {
            // Help visibility changes are dropped while the home page is toggled on.
            if (!isHomePageToggled)
            {
                ShowInContextHelp = bShow;
            }
        }

        /// <summary>
        /// Used to determine what type of item we are dragging over on dropping, if any
        /// </summary>
        /// <param name="CurrentDropType"></param>
        private void CurrentDragTypeChanged(string CurrentDropType)
        {
            OnPropertyChanged("CurrentDropType");
        }

        #region EventHandling

        /// <summary>
        /// Most of the time we just change 
        /// based on external state change so we dont
        /// need to set anything
        /// </summary>
        private void HandleEditorStateChangedEvent(EditorState state)
        {
            OnPropertyChanged("EditorState");
        }

        private void HandleCurrentColumnChanged(string CurrentColumnName)
        {
            OnPropertyChanged("CurrentColumnName");
        }

        private void HandleCurrentMouseOverRowIndexChanged(int CurrentMouseOverRowIndex)
        {
            OnPropertyChanged("CurrentMouseOverRowIndex");
        }

        private void HandleLabelChangedEvent(Label label)
        {
            OnPropertyChanged("CurrentLabel");
        }

        private void HandleLabelChangedForToolBoxItem(Label label)
        {
            this.OnPropertyChanged("CurrentLabel");
        }
                    
        /// <summary>
        /// Intentionally empty here; layout updates go through UpdateLabelLayout.
        /// </summary>
        private void HandleLabelLayoutChangedEvent(Label label)
        {
        }

        
        protected virtual void HandleDataMappingChanged(DataMappingChanges mappingChanges)
        {
            // Changes made only by automatic mapping skip the remap, but bound views are still
            // notified.
            if (!mappingChanges.Changes.AutoMappingChangesOnly)
            {
                MapData();
            }

            OnPropertyChanged("DataMapping");

        }


        /// <summary>
        /// Map data on new datatable ( or no data )
        /// </summary>
        /// <param name="changes"></param>
        protected virtual void HandleDataTableChanged(DataTableChanges changes)
        {


            // Remaps against the new table, or against no row when the table was cleared.
            MapData();

            OnPropertyChanged("CurrentRow");
        }

        /// <summary>
        /// Map data on new row, refresh current row
        /// </summary>
        /// <param name="row"></param>
        protected virtual void HandleRowChanged(DataRow row)
        {
            // After a row change the mapping, the row and the row's error state can all differ, so
            // all three are refreshed.
            MapData();

            OnPropertyChanged("CurrentRow");
            OnPropertyChanged("DataMapping");
            OnPropertyChanged("IsCurrentLabelHasError");
        }
        /// <summary>
        /// Map data on new cell
        /// </summary>
        /// <param name="row"></param>
        protected virtual void HandleCellChanged(DataColumnChangeEventArgs row)
        {
            MapData();

            OnPropertyChanged("CurrentRow");
        }

        private void HandleOpenTemplateCreator(string labelType)
        {
            OpenTemplateCreator();
        }

        private void HandleEditorChanging(string editorName)
        {
            SaveSettings();
        }

        private void Current_Exit(object sender, ExitEventArgs e)
        {
            SaveSettings();
        }

        public void SaveLabelAsDefault()
        {
            TemplateService.SaveAsDefault();
        }


        private void HandleApplicationSettingChanged(string appSettingPropName)
        {
            //this needs its own subclass
            if (appSettingPropName == SettingsKeys.MEASURE_UNIT)
            {
                OnPropertyChanged("MeasureUnit");
            }

            if (appSettingPropName == SettingsKeys.INI_CASSETTE_SELECTION)
            {
                // Die-cut state is read again from the current SKU whenever the cassette selection
                // setting changes.
                this.IsDieCutTape = this.CassetteService.CurrentSKU.IsDieCut;
            }
        }

        protected virtual void HandleCassetteChanged(IConsumable cassette)
        {
            // Mapped fields take the new cassette's foreground and background colors.
            DataMapping.UpDateColors(cassette.Colors.ForegroundColor, cassette.Colors.BackgroundColor);
            OnPropertyChanged("LabelImageSource");
        }

        protected virtual void HandlePrinterChanged(IGenericPrinter<IConsumable> printer)
        {
        }

        /// <summary>
        /// Match data row values to label fields
        /// </summary>
        protected virtual void MapData()
        {
            // Fills label fields from the current data row; this runs on every label, table, row,
            // cell and mapping change.
            DataMappingService.MapData(CurrentLabel, DataService.CurrentRow);
        }

        /// <summary>
        /// Pair with ResumeDataMappingHandling. Mapping changes published in between are not
        /// handled by this model.
        /// </summary>
        protected void SuspendDataMappingHandling()
        {
            DataMappingChangedEvent.Unsubscribe(HandleDataMappingChanged);
        }

        protected void ResumeDataMappingHandling()
        {
            DataMappingChangedEvent.Subscribe(HandleDataMappingChanged);
        }

        

        /// <summary>
        ///     The editor state that the label viewmodel uses to instruct its view how to configure itself.
        /// </summary>
        public T EditorState
        {
            get
            {
                // Returns default(T) when the service holds a state of another editor type, so
                // callers must handle null.
                T retval = default(T);
                try
                {
                    retval = (T)StateService.CurrentEditorState;
                }
                catch (InvalidCastException)
                {
                    //editor state cast failure

                }
                return retval;
            }
            set
            {
                // A state of the same type replaces the current one through the service; any other
                // type, or no current state, is assigned directly.
                if (StateService.CurrentEditorState != null && StateService.CurrentEditorState.GetType() == value.GetType())
                {
                    StateService.ReplaceEditorState(value, true);
                }
                else
                {
                    StateService.CurrentEditorState = value;
                }

                // The backing field is kept in step, but the getter always reads from the state
                // service.
                _editorState = value;
                OnPropertyChanged("EditorState");
            }
        }

        /// <summary>
        /// This is a total hack - the template cache is per editor - 
        /// if we are deleting a template - we want to remove it from the template
        /// cache of the current viewmodel - doing it in the service means
        /// that only one cache is updated.
        /// </summary>
        public virtual void ClearTemplateDataCache()
        {

        }

        /// <summary>
        /// Current printer margin in base units
        /// </summary>
        public DYMO.DLS.Runtime.Thickness CurrentPrinterMargin
        {
            get
            {
                return this.CassetteService.CurrentMargin;
            }
        }


        /// <summary>
        /// The area that is printed by the printer in TWIPS
        /// </summary>
        public virtual Rect PrintableArea
        {
            //we want to store all values initially in doubles
            // - so that conversions are accurate later on
            get
            {
                return LabelTypeService.CurrentLabelType.PrintableArea;
            }
        }
        /// <summary>
        /// The label that is being edited
        /// </summary>
        public Label CurrentLabel
        {
            get
            {
                return LabelService.CurrentLabel;
            }
            set
            {
                LabelService.CurrentLabel = value;
                OnPropertyChanged("CurrentLabel");
            }
        }

        public DataMappingListCollection DataMapping
        {
            get
            {
                return DataMappingService.CurrentDataMapping;
            }
            set
            {
                DataMappingService.CurrentDataMapping = value;
                OnPropertyChanged("DataMapping");
            }
        }

        /// <summary>
        /// All the objects on the label that are currently selected - think "SelectedObjects"
        /// </summary>
        public SelectedObjectInfoCollection SelectedObjects
        {
            get
            {
                return LabelService.SelectedObjects;
            }
        }

        /// <summary>
        /// The currently selected content from one or more labels that represent part 
        /// of an ormix string
        /// </summary>
        public SelectedTextInfoCollection SelectedTextContent
        {
            get
            {
                return LabelService.SelectedTextContent;
            }
        }


        /// <summary>
        /// The row of data that is being added to the labe
        /// </summary>
        public DataRow CurrentRow
        {
            get
            {
                return DataService.CurrentRow;
            }
        }

        public string CurrentColumnName
        {
            get { return JobFileService.CurrentColumnName; }
            set
            {
                JobFileService.CurrentColumnName = value;
                OnPropertyChanged("CurrentColumnName");

            }
        }

        /// <summary>
        /// The row number of the data that is being mouseover
        /// </summary>
        public int CurrentMouseOverRowIndex
        {
            get { return DataService.CurrentMouseOverRowIndex; }
            set
            {
                DataService.CurrentMouseOverRowIndex = value;
                OnPropertyChanged("CurrentMouseOverRowIndex");

            }


        }
        /// <summary>
        /// Should the help balloons be shown
        /// </summary>
        public bool ShowInContextHelp
        {
            get
            {
                return HelpService.ShowInContextHelp;
            }
            set
            {
                HelpService.ShowInContextHelp = value;
                OnPropertyChanged("ShowInContextHelp");
            }
        }

        /// <summary>
        /// Set when the application restarts in response to a change in cassette type
        /// </summary>
        public bool IsDieCutTape
        {
            get
            {
                return _isDieCutTape;
            }
            set
            {
                _isDieCutTape = value;
                OnPropertyChanged("IsDieCutTape");
            }
        }


        public int CurrentRowIndex
        {
            get
            {
                return DataService.CurrentRowIndex;
            }
            set
            {
                DataService.CurrentRowIndex = value;
            }
        }



        public int CurrentLabelErrorIndex
        {
            get
            {
                return DataService.CurrentLabelErrorIndex;
            }
            set
            {
                DataService.CurrentLabelErrorIndex = value;
            }
        }

        public int NumberOfRows
        {
            get
            {
                return DataService.NumberOfRows;
            }
        }
        public int TotalLabelErrorCountText
        {
            get
            {
                // Reads 0 when the data service has no invalid-row list.
                return DataService.ListOfInvalidRows == null ? 0 : DataService.ListOfInvalidRows.Count;
            }
        }

        public bool IsErrorLoading
        {
            get
            {
                return DataService.IsErrorLoading;
            }
        }

        public bool IsCurrentLabelHasError
        {
            get
            {
                // False when the invalid-row list is null or empty; otherwise true only if the
                // current row is in it.
                return (DataService.ListOfInvalidRows != null && DataService.ListOfInvalidRows.Count > 0) ? (DataService.ListOfInvalidRows.Contains(this.CurrentRow)) : false;
            }
        }

        /// <summary>
        /// MeasureUnits for MeasureUnits values of measure
        /// </summary>
        public MeasureUnits MeasureUnit
        {
            get
            {
                return SettingsService.GetValue<MeasureUnits>(SettingsKeys.MEASURE_UNIT);
            }
        }

        /// <summary>
        /// Returns the name of the current label
        /// </summary>
        public string LabelName
        {
            get { return this.LabelTypeService.CurrentLabelType.DisplayName; }
        }

        /// <summary>
        /// Suppresses external editorstate change handling.
        /// External changes are those that 
        /// set the editorstate from outside the editor state service.
        /// </summary>
        public void BeginBulkEditorStateChanges()
        {
            // Must be paired with EndBulkEditorStateChanges.
            this.EditorStateService.BeginBulkChange(false);
        }

        /// <summary>
        /// Reinstats external editorstate change handling - 
        /// External changes are those that 
        /// set the editorstate from outside the editor state service.
        /// </summary>
        public void EndBulkEditorStateChanges()
        {
            this.EditorStateService.EndBulkChange(false);
        }

        /// <summary>
        /// Sets the current template set for this editor
        /// </summary>
        /// <param name="template"></param>
        public void SetCurrentTemplate(LabelTemplate template)
        {
            ServiceLocator.Current.GetInstance<ITemplateService>().CurrentTemplate = template;
        }

        /// <summary>
        /// sets the label template via a template title string
        /// </summary>
        /// <param name="id"></param>
        public void SetCurrentTemplate(string id)
        {
            // Matches on the GUID's string form. If no template matches, the current template
            // stays unchanged.
            var results = (from lt in TemplateService.AvailableTemplates.Templates.Cast<LabelTemplate>()
                           where lt.GUID.ToString().Equals(id)
                           select lt).FirstOrDefault();

            if (results != null)
            {
                ServiceLocator.Current.GetInstance<ITemplateService>().CurrentTemplate = results;
            }
        }

        public LabelTemplate GetCurrentTemplate()
        {
            return ServiceLocator.Current.GetInstance<ITemplateService>().CurrentTemplate;
        }

        protected virtual void OpenTemplateCreator()
        {
            MessageBox.Show("Template creation is not supported for this label type");
        }

        /// <summary>
        /// User still has the option to select any kind of template for any kind of tape.
        /// Override this method to create validation logic of the templates based on the current printer and tape selections.
        /// </summary>
        /// <param name="lt"></param>
        /// <returns></returns>
        public virtual bool ValidateTemplate(LabelTemplate lt)
        {
            // For Rhino printers, reject the templates are too long for the printer head
            // and so not applicable for current model
            Fraction recommendedWidthInFractions = new Fraction(lt.Properties["RecommendedTapeWidth"].TrimEnd('"'));
            bool isTemplateValid = false;
            // Only XTL printers can accept a template. The width in inches is converted to TWIPS
            // at 1440 per inch (1/2 inch = 720) and must be strictly below the printer's maximum
            // tape width.
            if (PrinterService.CurrentPrinter is IXTLPrinter)
                isTemplateValid = LengthConverters.ToTWIPS((double)recommendedWidthInFractions, MeasureUnits.Inch) < (PrinterService.CurrentPrinter as IXTLPrinter).MaxTapeWidth;
            return isTemplateValid;
        }

        public Dictionary<System.Type, Point> FormattingBarLocations
        {
            get
            {
                // Loaded once per editor from FormattingObjects/<EditorName>.fbl next to the log
                // file. A missing or unreadable file gives an empty dictionary.
                if (_formattingBarLocations == null)
                {
                    //try to open it
                    string formattingFile = Path.Combine(Path.GetDirectoryName(Logger.LogFileName),
                        string.Format("FormattingObjects/{0}.fbl", this.EditorState.EditorName));

                    if (File.Exists(formattingFile))
                    {
                        try
                        {

                            using (Stream fs = File.Open(formattingFile, FileMode.Open))
                            {
                                // An empty file leaves the cache unset, so this returns null and
                                // the next read opens the file again.
                                if (fs.Length > 0)
                                {
                                    _formattingBarLocations = ReadFormattingBarLocations(fs);
                                }
                                fs.Close();
                            }
                        }
                        catch (IOException)
                        {
                            _formattingBarLocations = new Dictionary<System.Type, Point>();
                        }
                        catch (FormatException)
                        {
                            _formattingBarLocations = new Dictionary<System.Type, Point>();
                        }
                    }
                    else
                    {
                        _formattingBarLocations = new Dictionary<System.Type, Point>();
                    }
                }

                return _formattingBarLocations;
            }
        }

        private static Dictionary<System.Type, Point> ReadFormattingBarLocations(Stream stream)
        {
            var locations = new Dictionary<System.Type, Point>();
            var reader = new BinaryReader(stream);
            // The layout is an Int32 count, then for each entry a length-prefixed type name and
            // two doubles for X and Y. It must match WriteFormattingBarLocations.
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                string typeName = reader.ReadString();
                double x = reader.ReadDouble();
                double y = reader.ReadDouble();
                // Types that no longer resolve are skipped, so stale entries drop out on the next
                // save.
                System.Type type = System.Type.GetType(typeName, false);
                if (type != null)
                {
                    locations[type] = new Point(x, y);
                }
            }
            return locations;
        }

        private static void WriteFormattingBarLocations(Stream stream, Dictionary<System.Type, Point> locations)
        {
            var writer = new BinaryWriter(stream);
            // A null dictionary is written as a count of 0, which reads back as an empty
            // dictionary.
            writer.Write(locations == null ? 0 : locations.Count);
            if (locations != null)
            {
                foreach (var pair in locations)
                {
                    // The assembly-qualified name lets Type.GetType resolve the type when the file
                    // is read back.
                    writer.Write(pair.Key.AssemblyQualifiedName);
                    writer.Write(pair.Value.X);
                    writer.Write(pair.Value.Y);
                }
            }
            writer.Flush();
        }

        /// <summary>
        /// Runs on editor change and on application exit, and rewrites this editor's .fbl file from
        /// the cached locations.
        /// </summary>
        private void SaveSettings()
        {
            string formattingPath = Path.Combine(Path.GetDirectoryName(Logger.LogFileName),
                "FormattingObjects");

            if (!Directory.Exists(formattingPath))
            {
                Directory.CreateDirectory(formattingPath);
            }

            try
            {
                using (Stream fs =
                    File.Open(Path.Combine(formattingPath, this.EditorState.EditorName + ".fbl"),
                        FileMode.Create))
                {
                    WriteFormattingBarLocations(fs, this.FormattingBarLocations);
                    fs.Close();
                }
            }
            catch (IOException)
            {
            }


        }

        public void HideBalloon(string ElementName)
        {
            HelpService.HideHelpBalloon(this.EditorState.EditorName, ElementName);
        }

        public bool IsBalloonHidden(string ElementName)
        {
            return HelpService.IsBalloonHidden(this.EditorState.EditorName, ElementName);
        }

        /// <summary>
        /// Used to determine what type of item we are dragging over on dropping, if any
        /// </summary>
        public string CurrentDropType
        {
            get { return DataService.CurrentDropType; }
            set { DataService.CurrentDropType = value; }

        }

        public string DriverName
        {
            get { return this.PrinterService.CurrentPrinter.DriverName; }
        }

        public int TemplateCount
        {
            get { return this.TemplateService.AvailableTemplates.Templates.Count(); }
        }

        #endregion

        #endregion

    }
}
