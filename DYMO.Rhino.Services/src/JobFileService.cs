using System;
using System.ComponentModel.Composition;
using System.Data;
using System.IO;
using System.Windows;
using System.Xml;
using System.Xml.Schema;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Data;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.JobFile;
using DYMO.Rhino.Common.Labels;
using DYMO.Rhino.Services.Resources.LocalizationResources;
using DYMO.WPFCommon.DataSourceClasses;
using DYMO.WPFCommon.HelperClasses;

namespace DYMO.Rhino.Services
{
    /// <summary>
    /// Opens and saves job files: the label type (by its editor), editor state, cassette, data
    /// file link, data mappings, label and data of one job. An open publishes JobFileLoadingEvent
    /// and JobFileLoadedEvent around the load (payload: whether the editor changes), then
    /// OpenedJobFileEvent; a save publishes JobFileSavedEvent. The job is dirty once the undo
    /// history records a change or a caller counts one, until it is saved or another is opened.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IJobFileService))]
    public class JobFileService : IJobFileService
    {
        #region Private Variables

        private IEventAggregator _aggregator;
        private bool _dirty;
        private bool _loading;
        private bool _changedByLabelType;
        private string _jobFileFullPath;
        private string _dataFileFullPath;
        private string _currentColumnName;

        #endregion

        #region MEF Imports

        [Import]
        private IEventAggregator EventAggregator
        {
            get { return _aggregator; }
            set
            {
                _aggregator = value;
                _aggregator.GetEvent<UnDoCountChangedEvent>().Subscribe(HandleUnDoCountChanged);
                _aggregator.GetEvent<LabelTypeChangedEvent>().Subscribe(HandleLabelTypeChanged);
            }
        }

        [Import]
        private IDYMOLogging Logger { get; set; }

        // The services a job is read into and made from are imported lazily: the label type
        // service imports this one, and none is needed until a job is opened or saved.
        [Import]
        private Lazy<ILabelTypeService> LabelTypeService { get; set; }

        [Import]
        private Lazy<ISKUService> ConsumableService { get; set; }

        [Import]
        private Lazy<IPrinterService> PrinterService { get; set; }

        [Import]
        private Lazy<IEditorStateService> EditorStateService { get; set; }

        [Import]
        private Lazy<IDataService> DataService { get; set; }

        [Import]
        private Lazy<IDataMappingService> DataMappingService { get; set; }

        [Import]
        private Lazy<ILabelService> LabelService { get; set; }

        private static IRhinoUserInteractionService UserInteraction
        {
            get { return ServiceLocator.Current.GetInstance<IRhinoUserInteractionService>(); }
        }

        #endregion

        #region Job

        /// <summary>
        /// The job now on screen, as a save would write it.
        /// </summary>
        public JobFile CurrentJobFile
        {
            get { return BuildJobFile(JobFileFullPath); }
        }

        /// <summary>
        /// The file the job was opened from or saved to; empty for a new job.
        /// </summary>
        public string JobFileFullPath
        {
            get { return _jobFileFullPath; }
            set
            {
                if (_jobFileFullPath != value)
                {
                    _jobFileFullPath = value;
                    _aggregator.GetEvent<JobFileNameChangedEvent>().Publish(Path.GetFileName(value ?? string.Empty));
                }
            }
        }

        /// <summary>
        /// The label id of the job's cassette.
        /// </summary>
        public string CurrentCassette { get; set; }

        /// <summary>
        /// How the next open picks the job's consumable: Jobfile takes the type saved in the job,
        /// the others ask for a sheet or a cartridge of the same label.
        /// </summary>
        public EPrinterMismatchType JobFileOpenType { get; set; } = EPrinterMismatchType.Jobfile;

        /// <summary>
        /// The data column the label editor works on.
        /// </summary>
        public string CurrentColumnName
        {
            get { return _currentColumnName; }
            set
            {
                if (_currentColumnName != value)
                {
                    _currentColumnName = value;
                    _aggregator.GetEvent<LabelEditorSelectedColumnChangedEvent>().Publish(value);
                }
            }
        }

        public bool IsJobFileLoading()
        {
            return _loading;
        }

        #endregion

        #region Dirty flag

        public bool DirtyFlag
        {
            get { return _dirty; }
            set
            {
                if (_dirty != value)
                {
                    _dirty = value;
                    _aggregator.GetEvent<DirtyFlagChangedEvent>().Publish(value);
                }
            }
        }

        /// <summary>
        /// Counts the change of label type that follows as a change of the job: a new label of
        /// another type is unsaved work. It is counted once the type has changed, as the switch has
        /// already asked about the work before it. Changes made while a job file is being loaded
        /// belong to the file and are not counted.
        /// </summary>
        public void UpdateDirtyFlagCount()
        {
            _changedByLabelType = !_loading;
        }

        private void HandleLabelTypeChanged(ILabelType labelType)
        {
            if (_changedByLabelType)
            {
                _changedByLabelType = false;
                DirtyFlag = true;
            }
        }

        /// <summary>
        /// The undo history holds only its base until a change is recorded; a change, undo or redo
        /// after that changes the job.
        /// </summary>
        private void HandleUnDoCountChanged(int count)
        {
            if (count > 1 && !_loading)
            {
                DirtyFlag = true;
            }
        }

        /// <summary>
        /// Asks to save a dirty job: Yes saves it (false if that save is cancelled or fails), No
        /// drops the changes. Only a closing job can be kept open by Cancel, which gives false.
        /// </summary>
        public bool PromptUserToSaveWork(bool isClosing)
        {
            if (!DirtyFlag)
            {
                return true;
            }
            bool? answer = AskToSave(isClosing);
            if (answer == null)
            {
                return false;
            }
            if (answer.Value)
            {
                return SaveJobFile();
            }
            DirtyFlag = false;
            return true;
        }

        /// <summary>
        /// True for Yes, false for No, null for Cancel.
        /// </summary>
        private bool? AskToSave(bool withCancel)
        {
            string name = string.IsNullOrEmpty(JobFileFullPath) ? MiscLoc.Untitled : Path.GetFileName(JobFileFullPath);
            MessageBoxResult result = UserInteraction.ShowQuestionMessage(string.Format(MiscLoc.SaveChangesQuestion, name),
                Properties.Resources.Rhino, withCancel ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Cancel)
            {
                return null;
            }
            return result == MessageBoxResult.Yes;
        }

        private void ShowError(string format, string path, Exception ex)
        {
            Logger.Exception(ex);
            UserInteraction.ShowErrorMessage(string.Format(format, Path.GetFileName(path), ex.Message), MiscLoc.ErrorMessage, MessageBoxButton.OK);
        }

        #endregion

        #region Open

        /// <summary>
        /// Asks to save the current work, then opens a job file the user picks; a file that
        /// cannot be read is reported to the user.
        /// </summary>
        public void OpenJobFile()
        {
            string path;
            if (!PromptUserToSaveWork(true)
                || !UserInteraction.OpenFileDialog(string.Empty, CurrentFileExtension, LabelTypeService.Value.FileDialogFilter, InitialDirectory, out path))
            {
                return;
            }
            try
            {
                Load(path, false);
            }
            catch (Exception ex) when (ex is InvalidDataException || ex is IOException || ex is UnauthorizedAccessException)
            {
                ShowError(MiscLoc.JobFileOpenFailed, path, ex);
            }
        }

        public void OpenJobFile(string filename)
        {
            OpenJobFile(filename, false);
        }

        /// <summary>
        /// Opens the job file after asking to save the current work. With ignorePath the file
        /// only carries content (a converted copy of the job): nobody is asked, the job keeps its
        /// path and is dirty. A file that is not a valid job file throws InvalidDataException and
        /// leaves the current job as it was.
        /// </summary>
        public void OpenJobFile(string filename, bool ignorePath)
        {
            if (ignorePath || PromptUserToSaveWork(true))
            {
                Load(filename, ignorePath);
            }
        }

        private void Load(string path, bool ignorePath)
        {
            JobFile job = Read(path);
            ILabelType type = LabelTypeService.Value.GetLabelTypeFromString(job.EditorState.EditorName);
            if (type == null)
            {
                throw new InvalidDataException(string.Format("{0} names no known label editor ({1}).", path, job.EditorState.EditorName));
            }

            bool changingEditors = type != LabelTypeService.Value.CurrentLabelType;
            Logger.Info(string.Format("Opening job file {0}", path));
            _loading = true;
            _aggregator.GetEvent<JobFileLoadingEvent>().Publish(changingEditors);
            try
            {
                // A printer that takes the cassette first, so that it does not swap the job's
                // cassette for its own.
                IConsumable sku = GetSKUAndMore(job);
                if (sku != null)
                {
                    PrinterService.Value.SetPrinterForCassette(sku);
                    ConsumableService.Value.CurrentSKU = sku;
                }
                LabelTypeService.Value.CurrentLabelType = type;
                EditorStateService.Value.ReplaceEditorState(type.StateConverter(job.EditorState), true);

                DymoOleDataSource link = job.LinkFile == null ? null : new DymoOleDataSource(job.LinkFile.FileName);
                DataService.Value.CurrentDataAggregator = new DataAggregator(job.DataTable == null ? null : job.DataTable.DataTable, link);
                DataFileFullPath = link == null ? null : link.FileName;
                DataMappingService.Value.ReplaceDataMapping(job.DataMappings, false);

                Label stored = StoredLabel(job);
                if (stored != null)
                {
                    LabelService.Value.CurrentLabel = stored;
                }
                else
                {
                    LabelService.Value.CreateLabel();
                }

                CurrentCassette = job.Cassette;
                if (!ignorePath)
                {
                    JobFileFullPath = path;
                }
            }
            finally
            {
                _loading = false;
                _aggregator.GetEvent<JobFileLoadedEvent>().Publish(changingEditors);
            }
            DirtyFlag = ignorePath;
            _aggregator.GetEvent<OpenedJobFileEvent>().Publish(job);
        }

        /// <summary>
        /// Checks the file against the job file schemas, then reads it.
        /// </summary>
        private static JobFile Read(string path)
        {
            try
            {
                JobFileValidation.ValidateJobFile(path);
                return XMLSerializationHelpers.Deserialize<JobFile>(path);
            }
            catch (Exception ex) when (ex is XmlException || ex is XmlSchemaException || ex is InvalidOperationException)
            {
                throw new InvalidDataException(string.Format("{0} is not a valid job file.", path), ex);
            }
        }

        /// <summary>
        /// A copy of the label saved in the job; null for an auto layout job, whose label the type
        /// builds.
        /// </summary>
        private static Label StoredLabel(JobFile job)
        {
            if (job.LabelLayout == null)
            {
                return null;
            }
            if (job.LabelLayout.DieCutLabel != null)
            {
                return job.LabelLayout.DieCutLabel.Clone();
            }
            return job.LabelLayout.ContinuousLabel == null ? null : job.LabelLayout.ContinuousLabel.Clone();
        }

        /// <summary>
        /// The consumable of the job's label id: of the type JobFileOpenType asks for, else of the
        /// type saved in the job, else any; null when none is known.
        /// </summary>
        public IConsumable GetSKUAndMore(JobFile job)
        {
            if (job == null || string.IsNullOrEmpty(job.Cassette))
            {
                return null;
            }
            EConsumableType type;
            switch (JobFileOpenType)
            {
                case EPrinterMismatchType.Sheet:
                case EPrinterMismatchType.SwapToSheet:
                    type = EConsumableType.Sheets;
                    break;
                case EPrinterMismatchType.Cartridge:
                case EPrinterMismatchType.SwapToCartridge:
                    type = EConsumableType.LabelCassette;
                    break;
                default:
                    type = job.ConsumableType;
                    break;
            }
            var skus = ConsumableService.Value.AllSKUs;
            IConsumable sku = type == EConsumableType.NoneDefined ? null : skus.GetCompatibleLabelByName(job.Cassette, type);
            return sku ?? skus.GetCompatibleLabelByName(job.Cassette);
        }

        /// <summary>
        /// The job's label, for a preview: the one saved in it, or for an auto layout job one that
        /// its label type builds from the job's editor state and cassette (with a factory of its
        /// own, so the editor's factory keeps following the current state). Null when the job's
        /// editor is unknown.
        /// </summary>
        public Label LabelFromJobFile(JobFile jobFile)
        {
            Label stored = StoredLabel(jobFile);
            if (stored != null)
            {
                return stored;
            }
            ILabelType type = LabelTypeService.Value.GetLabelTypeFromString(jobFile.EditorState.EditorName);
            if (type == null)
            {
                return null;
            }
            ILabelFactory factory = (ILabelFactory)Activator.CreateInstance(type.LabelFactory.GetType());
            factory.SetLabelFactory(jobFile.EditorState, GetSKUAndMore(jobFile));
            return factory.Create();
        }

        /// <summary>
        /// Fills the preview label with the job's first data row through the job's mappings.
        /// </summary>
        public void UpdateLabelAfterMapDataForPreview(Label label, JobFile jobFile)
        {
            if (label == null || jobFile.DataTable == null || jobFile.DataMappings == null)
            {
                return;
            }
            DataTable table = jobFile.DataTable.DataTable;
            if (table.Rows.Count > 0)
            {
                DataMappingHelper.MapData(label, table.Rows[0], jobFile.DataMappings, false);
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// Saves to the job's file, or asks for one when the job has none. False when the user
        /// cancels or the file cannot be written (which the user is told).
        /// </summary>
        public bool SaveJobFile()
        {
            if (string.IsNullOrEmpty(JobFileFullPath))
            {
                return SaveAsJobFile();
            }
            return Save(JobFileFullPath);
        }

        public bool SaveAsJobFile()
        {
            string name = string.IsNullOrEmpty(JobFileFullPath) ? string.Empty : Path.GetFileNameWithoutExtension(JobFileFullPath);
            string path;
            if (!UserInteraction.SaveFileDialog(name, CurrentFileExtension, LabelTypeService.Value.FileDialogFilter, InitialDirectory, MiscLoc.SaveAs, out path))
            {
                return false;
            }
            return Save(path);
        }

        private bool Save(string path)
        {
            JobFile job = BuildJobFile(path);
            try
            {
                XMLSerializationHelpers.Serialize(path, job);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                ShowError(MiscLoc.JobFileSaveFailed, path, ex);
                return false;
            }
            Logger.Info(string.Format("Saved job file {0}", path));
            CurrentCassette = job.Cassette;
            JobFileFullPath = path;
            DirtyFlag = false;
            _aggregator.GetEvent<JobFileSavedEvent>().Publish(job);
            return true;
        }

        /// <summary>
        /// The job as the services hold it: an auto layout type saves no label, as its label is
        /// built again from the editor state.
        /// </summary>
        private JobFile BuildJobFile(string path)
        {
            ILabelType type = LabelTypeService.Value.CurrentLabelType;
            IConsumable sku = ConsumableService.Value.CurrentSKU;
            Label label = LabelService.Value.CurrentLabel;
            LabelLayout layout = new LabelLayout();
            if (type != null && type.IsAutoLayout)
            {
                layout.AutoLayout = true;
            }
            else if (label is DieCutLabel)
            {
                layout.DieCutLabel = (DieCutLabel)label.Clone();
            }
            else if (label is ContinuousLabel)
            {
                layout.ContinuousLabel = (ContinuousLabel)label.Clone();
            }

            LabelDataTable data = new LabelDataTable();
            DataTable table = DataService.Value.CurrentDataTable;
            if (table != null)
            {
                // Rows deleted but not yet accepted are left out.
                DataTable rows = table.Copy();
                rows.AcceptChanges();
                data.DataTable = rows;
            }
            return new JobFile
            {
                Name = Path.GetFileNameWithoutExtension(path),
                EditorState = EditorStateService.Value.CurrentEditorState,
                Cassette = sku != null ? sku.LabelID : CurrentCassette ?? string.Empty,
                ConsumableType = sku != null ? sku.ConsumableType : EConsumableType.NoneDefined,
                LinkFile = LinkSource == null ? null : new LinkFile { FileName = LinkSource.FileName },
                DataMappings = DataMappingService.Value.CurrentDataMapping,
                LabelLayout = layout,
                DataTable = data,
            };
        }

        private string CurrentFileExtension
        {
            get
            {
                ILabelType type = LabelTypeService.Value.CurrentLabelType;
                return type == null ? string.Empty : type.FileExtension;
            }
        }

        /// <summary>
        /// The folder of the current job, else the user's documents.
        /// </summary>
        private string InitialDirectory
        {
            get
            {
                return string.IsNullOrEmpty(JobFileFullPath)
                    ? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)
                    : Path.GetDirectoryName(JobFileFullPath);
            }
        }

        #endregion

        #region Data file link

        /// <summary>
        /// The data file the job's data was read from, which RefreshLink reads again; kept with
        /// the current data.
        /// </summary>
        public DymoOleDataSource LinkSource
        {
            get
            {
                DataAggregator data = DataService.Value.CurrentDataAggregator;
                return data == null ? null : data.LinkSource;
            }
            set
            {
                if (Equals(LinkSource, value))
                {
                    return;
                }
                DataTable table = DataService.Value.CurrentDataTable;
                DataService.Value.CurrentDataAggregator = new DataAggregator(table, value);
                DataFileFullPath = value == null ? null : value.FileName;
                _aggregator.GetEvent<LinkSourceFileChangedEvent>().Publish(value);
            }
        }

        public bool IsLinkFile
        {
            get { return LinkSource != null; }
        }

        /// <summary>
        /// Reads the linked data file again into the current data.
        /// </summary>
        public void RefreshLink()
        {
            DymoOleDataSource link = LinkSource;
            if (link != null)
            {
                DataService.Value.CurrentDataAggregator = new DataAggregator(link.GetDataTable(), link);
            }
        }

        /// <summary>
        /// Keeps the data but forgets the file it came from.
        /// </summary>
        public void BreakLink()
        {
            LinkSource = null;
        }

        public string DataFileFullPath
        {
            get { return _dataFileFullPath; }
            set
            {
                if (_dataFileFullPath != value)
                {
                    _dataFileFullPath = value;
                    _aggregator.GetEvent<DataFileNameChangedEvent>().Publish(Path.GetFileName(value ?? string.Empty));
                }
            }
        }

        #endregion
    }
}
