/*
 * The window is its own data context. It takes the services from the locator, wraps their
 * operations in bound commands and routed command bindings, and raises property changes for the
 * services when aggregator events report new state. Editor changes go through EditorHost, and the
 * home page shows or hides through HomePageVisibility, which follows _isHomePageOpen. Opening a
 * job of another label type takes two events: JobFileLoadingEvent sets _loadingOtherType, then the
 * next LabelTypeChangedEvent shows the new editor. JobFileLoadedEvent clears the flag and closes
 * the home page.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using DYMO.Prism.Common.Commands;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.WPFCommon.MVVM;
using Microsoft.Practices.Prism.Events;
using Locator = DYMO.CrossPlatform.Common.ServiceLocator.ServiceLocator;

namespace DYMOID
{
    /// <summary>
    /// The home page with the label types the current printer and cassette allow, the current
    /// editor, the data panel, and the jobs the services carry.
    /// </summary>
    public partial class MainWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Kept as a field because SetHomePage and the template creator command publish through it
        /// after construction.
        /// </summary>
        private readonly IEventAggregator _aggregator;
        /// <summary>
        /// Starts true, so the home page is visible when the window opens. SetHomePage is its only
        /// writer.
        /// </summary>
        private bool _isHomePageOpen = true;
        /// <summary>
        /// Takes the argument of JobFileLoadingEvent. It is cleared by the next
        /// LabelTypeChangedEvent or by JobFileLoadedEvent, whichever comes first.
        /// </summary>
        private bool _loadingOtherType;

        public MainWindow(Locator locator)
        {
            PrinterService = locator.GetInstance<IPrinterService>();
            SKUService = locator.GetInstance<ISKUService>();
            LabelTypeService = locator.GetInstance<ILabelTypeService>();
            var jobFileService = locator.GetInstance<IJobFileService>();
            var dataService = locator.GetInstance<IDataService>();
            DataService = dataService;
            var undoService = locator.GetInstance<IUndoService>();
            _aggregator = locator.GetInstance<IEventAggregator>();
            Host = new EditorHost(locator);

            // Toggles the home page: open becomes closed and closed becomes open.
            HomeCommand = new DelegateCommand(() => SetHomePage(!_isHomePageOpen));
            OpenCommand = new DelegateCommand(jobFileService.OpenJobFile);
            SaveCommand = new DelegateCommand(() => jobFileService.SaveJobFile());
            var undoCommand = new DelegateCommand(undoService.UnDo, () => undoService.UnDoAvailable);
            var redoCommand = new DelegateCommand(undoService.ReDo, () => undoService.ReDoAvailable);
            UndoCommand = undoCommand;
            RedoCommand = redoCommand;
            TemplateCreatorCommand = new DelegateCommand(
                () => _aggregator.GetEvent<OpenTemplateCreatorEvent>().Publish(LabelTypeService.CurrentLabelType?.MetadataName));
            // ChangeEditor can leave the editor as it was, for example after a cancelled save
            // prompt, but the home page closes either way.
            ChangeEditorCommand = new DelegateCommand<ILabelType>(type =>
            {
                Host.ChangeEditor(type);
                SetHomePage(false);
            });
            PasteCommand = new DelegateCommand<object>(dataService.PasteDataFromExcel);
            var recallCommand = new DelegateCommand(dataService.RecallLastDataTable, () => dataService.RecallDataTableAvailable);
            RecallCommand = recallCommand;
            ChangeDataLayoutCommand = new DelegateCommand(dataService.ChangeDataLayout);
            ClearAllMappingCommand = new DelegateCommand(dataService.ClearAllMapping);
            AddRowsCommand = new DelegateCommand<int>(dataService.AddRowsToDataTable);

            // These commands reach the window as routed commands through CommandBindings, unlike
            // the properties above, which XAML binds directly.
            CommandBindings.Add(new CommandBinding(AppCommands.PrintCommand, (s, e) => PrinterService.Print()));
            CommandBindings.Add(new CommandBinding(AppCommands.PrintOptionCommand, (s, e) => PrinterService.ShowPrintOptions()));
            CommandBindings.Add(new CommandBinding(AppCommands.SaveAsCommand, (s, e) => jobFileService.SaveAsJobFile()));
            CommandBindings.Add(new CommandBinding(AppCommands.ImportDataCommand, (s, e) => dataService.Import()));
            CommandBindings.Add(new CommandBinding(AppCommands.ExportDataCommand, (s, e) => dataService.Export()));
            CommandBindings.Add(new CommandBinding(AppCommands.NextLabelCommand, (s, e) => dataService.HighlightNextRow()));
            CommandBindings.Add(new CommandBinding(AppCommands.PreviousLabelCommand, (s, e) => dataService.HighlightPreviousRow()));
            CommandBindings.Add(new CommandBinding(AppCommands.FirstLabelWithErrorCommand, (s, e) => dataService.HighlightFirstRowWithError()));

            // Buttons re-query CanExecute only when RaiseCanExecuteChanged is called. Without this
            // subscription, undo and redo would keep their first enabled state.
            _aggregator.GetEvent<UnDoCountChangedEvent>().Subscribe(count =>
            {
                undoCommand.RaiseCanExecuteChanged();
                redoCommand.RaiseCanExecuteChanged();
            });
            // Raising a change for DataService makes every binding through it read its values
            // again. The recall command also re-queries RecallDataTableAvailable.
            _aggregator.GetEvent<DataTableChangedEvent>().Subscribe(changes =>
            {
                Changed(nameof(DataService));
                recallCommand.RaiseCanExecuteChanged();
            });

            // A job of another label type brings its editor when its type becomes current, before
            // the job's state, data and label are read in over what the new editor starts with.
            _aggregator.GetEvent<JobFileLoadingEvent>().Subscribe(changingEditors => _loadingOtherType = changingEditors);
            _aggregator.GetEvent<LabelTypeChangedEvent>().Subscribe(type =>
            {
                // Example: with type A current, a job of type B opens. Loading(true) sets the
                // flag, LabelTypeChanged(B) shows B's editor, and Loaded closes the home page. A
                // type change with the flag unset shows no editor here.
                if (_loadingOtherType)
                {
                    // Cleared before ShowEditor, so only the first type change during a load swaps
                    // editors.
                    _loadingOtherType = false;
                    Host.ShowEditor(type);
                }
                // Runs on every type change, whether or not the flag is set.
                ReadPrintersAndCassettes();
            });
            // Every job that loads is shown, so the home page closes.
            _aggregator.GetEvent<JobFileLoadedEvent>().Subscribe(changingEditors =>
            {
                // Cleared here as well, so a load that set the flag without a type change doesn't
                // make a later, unrelated type change swap editors.
                _loadingOtherType = false;
                SetHomePage(false);
            });

            // The services replace their printer and cassette lists without telling.
            _aggregator.GetEvent<PrinterChangedEvent>().Subscribe(printer => ReadPrintersAndCassettes());
            _aggregator.GetEvent<PrinterAddedEvent>().Subscribe(printer => ReadPrintersAndCassettes());
            _aggregator.GetEvent<PrinterDeletedEvent>().Subscribe(printer => ReadPrintersAndCassettes());
            _aggregator.GetEvent<ConsumableChangedEvent>().Subscribe(cassette => ReadPrintersAndCassettes());

            // Commands and subscriptions exist before the XAML loads. DataContext is assigned
            // last, so bindings resolve against the finished window.
            InitializeComponent();
            DataContext = this;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IPrinterService PrinterService { get; }

        public ISKUService SKUService { get; }

        public ILabelTypeService LabelTypeService { get; }

        public IDataService DataService { get; }

        public EditorHost Host { get; }

        public ICommand HomeCommand { get; }

        public ICommand OpenCommand { get; }

        public ICommand SaveCommand { get; }

        public ICommand UndoCommand { get; }

        public ICommand RedoCommand { get; }

        public ICommand TemplateCreatorCommand { get; }

        public ICommand ChangeEditorCommand { get; }

        public ICommand PasteCommand { get; }

        public ICommand RecallCommand { get; }

        public ICommand ChangeDataLayoutCommand { get; }

        public ICommand ClearAllMappingCommand { get; }

        public ICommand AddRowsCommand { get; }

        public Visibility HomePageVisibility
        {
            // Collapsed removes the home page from layout as well as hiding it.
            get { return _isHomePageOpen ? Visibility.Visible : Visibility.Collapsed; }
        }

        private void SetHomePage(bool open)
        {
            // Asking for the state it already has raises no property change and publishes no
            // event.
            if (_isHomePageOpen == open)
            {
                return;
            }
            _isHomePageOpen = open;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HomePageVisibility)));
            // Showing the home page is announced; hiding it after an editor change is announced by
            // the editor change itself.
            if (open || Host.CurrentEditor != null)
            {
                _aggregator.GetEvent<HomePageToggledEvent>().Publish(open);
            }
        }

        /// <summary>
        /// The lists live inside the services, so raising a change for the service properties makes
        /// bindings read the whole path again.
        /// </summary>
        private void ReadPrintersAndCassettes()
        {
            Changed(nameof(PrinterService));
            Changed(nameof(SKUService));
        }

        /// <summary>
        /// Shared by the handlers that only need to tell bindings a property changed.
        /// </summary>
        private void Changed(string property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }
    }
}
