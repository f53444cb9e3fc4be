using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using DYMO.Common;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Data;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.Misc;
using DYMO.Rhino.Common.Resources.Localization;
using DYMO.Rhino.Services.Resources.LocalizationResources;
using DYMO.WPFCommon.DataSourceClasses;

namespace DYMO.Rhino.Services
{
    /// <summary>
    /// Holds the data the labels are printed from: the current table (with the file it was read
    /// from, if any), the current row, and the rows that failed validation. Every change of the
    /// data is one bulk change (DataServiceBulkChangeBegin/End, which the undo service records)
    /// that ends with one DataTableChangedEvent; a change of the current row publishes
    /// DataTableRowChangedEvent. Edits made on the table itself (a grid) are tracked the same way.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IDataService))]
    public class DataService : IDataService
    {
        #region Private Variables

        private IEventAggregator _eventAggregator;
        private DataAggregator _aggregator;
        private DataRow _currentRow;
        private ILabelType _labelType;
        private string _dropType;
        private int _mouseOverRowIndex = -1;
        private bool _isRecallDialogOff;
        private List<DataRow> _invalidRows = new List<DataRow>();

        // Bulk changes that compare the data at their end: depth, and the data and row index at
        // the start of the outermost one.
        private int _suppressDepth;
        private DataAggregator _cachedAggregator;
        private int _cachedRowIndex;

        // An edit of the table itself (cell, added or deleted row) is open between its
        // ...Changing and ...Changed events.
        private bool _editOpen;

        // Whether the current column names were read from the data's first line.
        private bool _headerFromData;

        #endregion

        #region MEF Imports

        [Import]
        private IEventAggregator EventAggregator
        {
            get { return _eventAggregator; }
            set
            {
                _eventAggregator = value;
                _eventAggregator.GetEvent<LabelTypeChangedEvent>().Subscribe(HandleLabelTypeChanged);
            }
        }

        [Import]
        private IDataValidationService DataValidationService { get; set; }

        [Import]
        private IDataMappingService DataMappingService { get; set; }

        [Import]
        private ILabelTypeService LabelTypeService { get; set; }

        [Import]
        private IDYMOLogging Logger { get; set; }

        /// <summary>
        /// Dialogs are only needed by import, export and their messages, so the window service is
        /// looked up when they are shown; it needs WPF, which the rest of the service does not.
        /// </summary>
        private static IRhinoUserInteractionService UserInteraction
        {
            get { return ServiceLocator.Current.GetInstance<IRhinoUserInteractionService>(); }
        }

        #endregion

        #region Constructors

        public DataService()
        {
            IsFirstRowAsHeader = true;
        }

        #endregion

        #region Data

        public DataAggregator CurrentDataAggregator
        {
            get { return _aggregator; }
            set { SetData(value); }
        }

        public DataTable CurrentDataTable
        {
            get { return _aggregator == null ? null : _aggregator.DataTable; }
            set { ReplaceDataTable(value); }
        }

        public DataTable OldDataTable { get; set; }

        public DataColumnCollection Columns
        {
            get { return CurrentDataTable == null ? null : CurrentDataTable.Columns; }
        }

        public int NumberOfRows
        {
            get { return CurrentDataTable == null ? 0 : CurrentDataTable.Rows.Count; }
        }

        public object ImportedVM { get; set; }

        public bool IsFirstRowAsHeader { get; set; }

        public bool IsSettingDataFromSerialization { get; set; }

        /// <summary>
        /// A table that is not linked to a file replaces the current data.
        /// </summary>
        public void ReplaceDataTable(DataTable table)
        {
            SetData(table == null ? null : new DataAggregator(table, null));
        }

        /// <summary>
        /// A table of the current label type's default number of columns, named after its
        /// default column name, with one empty row.
        /// </summary>
        public DataTable CreateDefaultDataTable()
        {
            ILabelType labelType = LabelTypeService.CurrentLabelType;
            DataTable table = new DataTable();
            SetColumnCount(table, labelType == null ? 1 : labelType.DefaultNumberOfColumns, false);
            table.Rows.Add(table.NewRow());
            return table;
        }

        public void AddRowsToDataTable(int rowsToAdd)
        {
            if (rowsToAdd < 0)
            {
                throw new ArgumentOutOfRangeException("rowsToAdd", "Rows can only be added.");
            }
            EnsureTable();
            BeginBulkChange(true);
            try
            {
                for (int i = 0; i < rowsToAdd; i++)
                {
                    CurrentDataTable.Rows.Add(CurrentDataTable.NewRow());
                }
                RunDataTableValidation();
            }
            finally
            {
                EndBulkChange(true);
            }
        }

        /// <summary>
        /// Adds default-named columns at the end, or removes columns (and their mappings) from the
        /// end, until the table has numColumns columns.
        /// </summary>
        public bool UpdateDataTableStructure(int numColumns)
        {
            if (numColumns < 0)
            {
                throw new ArgumentOutOfRangeException("numColumns", "A table cannot have a negative number of columns.");
            }
            DataTable table = CurrentDataTable;
            if (table == null)
            {
                table = CreateDefaultDataTable();
                SetColumnCount(table, numColumns, false);
                ReplaceDataTable(table);
                return true;
            }
            if (table.Columns.Count == numColumns)
            {
                return false;
            }
            BeginBulkChange(true);
            try
            {
                SetColumnCount(table, numColumns, true);
                RunDataTableValidation();
            }
            finally
            {
                EndBulkChange(true);
            }
            return true;
        }

        /// <summary>
        /// A column about to be removed takes its mapping with it.
        /// </summary>
        public void DataTableColumnsCollectionChanging(CollectionChangeEventArgs args)
        {
            DataColumn column = args.Element as DataColumn;
            if (args.Action == CollectionChangeAction.Remove && column != null)
            {
                DataMappingService.ClearDeletedColumnMapping(column);
            }
        }

        /// <summary>
        /// Lays the current table out as IsFirstRowAsHeader says: the first row becomes the column
        /// names, or the column names go back into a first row and the columns get default names.
        /// The mappings follow the columns by position.
        /// </summary>
        public void ChangeDataLayout()
        {
            DataTable table = CurrentDataTable;
            if (table == null || IsFirstRowAsHeader == _headerFromData)
            {
                return;
            }
            BeginBulkChange(true);
            try
            {
                if (IsFirstRowAsHeader)
                {
                    PromoteHeader(table);
                }
                else
                {
                    DemoteHeader(table);
                }
                DataMappingService.RenameDataMapping();
                RunDataTableValidation();
            }
            finally
            {
                EndBulkChange(true);
            }
            EventAggregator.GetEvent<DataTableColumnRenamedEvent>().Publish(true);
        }

        public bool IsDataTableEmpty()
        {
            return !CloneWorthy(CurrentDataTable);
        }

        /// <summary>
        /// True when some cell of the table holds text.
        /// </summary>
        public bool CloneWorthy(DataTable table)
        {
            return table != null && LiveRows(table).Any(row => row.ItemArray.Any(value =>
                value != null && value != DBNull.Value && !string.IsNullOrWhiteSpace(Convert.ToString(value, CultureInfo.InvariantCulture))));
        }

        #endregion

        #region Bulk changes

        /// <summary>
        /// With suppressEvents the data is compared at the end of the outermost bulk change, and
        /// one DataTableChangedEvent tells of any difference.
        /// </summary>
        public void BeginBulkChange(bool suppressEvents)
        {
            if (suppressEvents && _suppressDepth++ == 0)
            {
                _cachedAggregator = _aggregator == null ? null : (DataAggregator)_aggregator.Clone();
                _cachedRowIndex = CurrentRowIndex;
            }
            EventAggregator.GetEvent<DataServiceBulkChangeBegin>().Publish(true);
        }

        public void EndBulkChange(bool suppressEvents)
        {
            if (suppressEvents && _suppressDepth > 0 && --_suppressDepth == 0)
            {
                if (!Equals(_cachedAggregator, _aggregator))
                {
                    // A row that left the table gives way to the row now at its place.
                    if (_currentRow == null || CurrentRowIndex < 0)
                    {
                        _currentRow = RowAt(Math.Min(Math.Max(_cachedRowIndex, 0), NumberOfRows - 1));
                    }
                    EventAggregator.GetEvent<DataTableChangedEvent>().Publish(new DataTableChanges());
                }
                _cachedAggregator = null;
            }
            EventAggregator.GetEvent<DataServiceBulkChangeEnd>().Publish(true);
        }

        #endregion

        #region Rows and navigation

        public DataRow CurrentRow
        {
            get { return _currentRow; }
            set
            {
                if (value != null && (CurrentDataTable == null || CurrentDataTable.Rows.IndexOf(value) < 0))
                {
                    throw new ArgumentException("The row is not in the current data table.");
                }
                if (value != _currentRow)
                {
                    _currentRow = value;
                    EventAggregator.GetEvent<DataTableRowChangedEvent>().Publish(value);
                    EventAggregator.GetEvent<DataRowErrorCountChangedEvent>().Publish(CurrentLabelErrorIndex);
                }
            }
        }

        /// <summary>
        /// The current row's index, -1 without one; an index outside the table is ignored.
        /// </summary>
        public int CurrentRowIndex
        {
            get { return _currentRow == null || CurrentDataTable == null ? -1 : CurrentDataTable.Rows.IndexOf(_currentRow); }
            set
            {
                if (value >= 0 && value < NumberOfRows)
                {
                    CurrentRow = CurrentDataTable.Rows[value];
                }
            }
        }

        public int CurrentColumnIndex { get; set; }

        public bool NextRowAvailable
        {
            get { return CurrentRowIndex < NumberOfRows - 1; }
        }

        public bool PreviousRowAvailable
        {
            get { return CurrentRowIndex > 0; }
        }

        public void HighlightNextRow()
        {
            if (NextRowAvailable)
            {
                CurrentRowIndex = CurrentRowIndex + 1;
            }
        }

        public void HighlightPreviousRow()
        {
            if (PreviousRowAvailable)
            {
                CurrentRowIndex = CurrentRowIndex - 1;
            }
        }

        public int CurrentMouseOverRowIndex
        {
            get { return _mouseOverRowIndex; }
            set
            {
                if (_mouseOverRowIndex != value)
                {
                    _mouseOverRowIndex = value;
                    EventAggregator.GetEvent<CurrentMouseOverRowIndexChangedEvent>().Publish(value);
                }
            }
        }

        public string CurrentDropType
        {
            get { return _dropType; }
            set
            {
                if (_dropType != value)
                {
                    _dropType = value;
                    EventAggregator.GetEvent<CurrentDragTypeChangedEvent>().Publish(value);
                }
            }
        }

        #endregion

        #region Validation

        /// <summary>
        /// The rows that failed the last validation, in table order; never null.
        /// </summary>
        public List<DataRow> ListOfInvalidRows
        {
            get { return _invalidRows; }
            set { _invalidRows = value ?? new List<DataRow>(); }
        }

        /// <summary>
        /// True when the label type found the current table invalid.
        /// </summary>
        public bool IsErrorLoading { get; set; }

        /// <summary>
        /// Counts the rows with errors up to and including the current row, so the current row's
        /// place among them when it has one; setting it selects the n-th row with errors.
        /// </summary>
        public int CurrentLabelErrorIndex
        {
            get
            {
                int current = CurrentRowIndex;
                return current < 0 ? 0 : InvalidRowIndexes().Count(index => index <= current);
            }
            set
            {
                List<int> indexes = InvalidRowIndexes();
                if (value >= 1 && value <= indexes.Count)
                {
                    CurrentRowIndex = indexes[value - 1];
                }
            }
        }

        public bool NextRowAvailableWithError
        {
            get { return InvalidRowIndexes().Any(index => index > CurrentRowIndex); }
        }

        public bool PreviousRowAvailableWithError
        {
            get { return InvalidRowIndexes().Any(index => index < CurrentRowIndex); }
        }

        public void HighlightFirstRowWithError()
        {
            List<int> indexes = InvalidRowIndexes();
            if (indexes.Count > 0)
            {
                CurrentRowIndex = indexes[0];
            }
        }

        /// <summary>
        /// Checks the current table against the label type's rules. When the table breaks them
        /// every row is in error, otherwise the rows that carry an error of their own
        /// (DataRow.RowError or a column error).
        /// </summary>
        public void RunDataTableValidation()
        {
            DataTable table = CurrentDataTable;
            DataValidationProcessChangedEvent processEvent = EventAggregator.GetEvent<DataValidationProcessChangedEvent>();
            processEvent.Publish(true);
            try
            {
                List<DataRow> invalidRows = new List<DataRow>();
                IsErrorLoading = false;
                if (table != null && LabelTypeService.CurrentLabelType != null)
                {
                    DataValidationResult result = DataValidationService.ValidateDataTable(table);
                    IsErrorLoading = !result.IsValid;
                    invalidRows.AddRange(LiveRows(table).Where(row => !result.IsValid || row.HasErrors));
                }
                if (!invalidRows.SequenceEqual(ListOfInvalidRows))
                {
                    ListOfInvalidRows = invalidRows;
                    EventAggregator.GetEvent<DataTableRowValidationStatusChangedEvent>().Publish(invalidRows);
                    EventAggregator.GetEvent<DataRowErrorCountChangedEvent>().Publish(CurrentLabelErrorIndex);
                }
            }
            finally
            {
                processEvent.Publish(false);
            }
        }

        #endregion

        #region Mapping

        public bool CanClearAllMapping
        {
            get { return DataMappingService.CurrentDataMapping.Any(mapping => mapping.Items.OfType<DataMappingFieldItem>().Any()); }
        }

        /// <summary>
        /// Removes every data field from the mappings; automatic mapping is turned off so that it
        /// does not bring them back.
        /// </summary>
        public void ClearAllMapping()
        {
            DataMappingService.AutoMappingOn = false;
            DataMappingService.ClearAllDataFieldItems();
        }

        #endregion

        #region Recall

        public bool RecallDataTableAvailable
        {
            get { return OldDataTable != null; }
        }

        /// <summary>
        /// Brings back the table kept from before the last replacement; the current one is kept
        /// in its place.
        /// </summary>
        public void RecallLastDataTable()
        {
            if (OldDataTable == null)
            {
                throw new InvalidOperationException("There is no data table to recall.");
            }
            ReplaceDataTable(OldDataTable);
        }

        /// <summary>
        /// Forgets the kept table, so the recall window has nothing to offer.
        /// </summary>
        public void ResetDataRecallWindow()
        {
            OldDataTable = null;
        }

        public bool IsRecallDialogOff
        {
            get { return _isRecallDialogOff; }
            set
            {
                if (_isRecallDialogOff != value)
                {
                    _isRecallDialogOff = value;
                    EventAggregator.GetEvent<DataRecallDialogDisabledEvent>().Publish(value);
                }
            }
        }

        #endregion

        #region Serialization

        public bool ReadyToSerialization
        {
            get { return _currentRow != null && CurrentColumnIndex >= 0 && CurrentColumnIndex < CurrentDataTable.Columns.Count; }
        }

        /// <summary>
        /// Fills the current column below the current row with a series that continues the
        /// current cell: "A-009" is followed by "A-010", "A-011"...; text without a number is
        /// followed by itself numbered from 1.
        /// </summary>
        public void OpenSerialization()
        {
            if (!ReadyToSerialization)
            {
                return;
            }
            string start = Convert.ToString(_currentRow[CurrentColumnIndex], CultureInfo.InvariantCulture);
            Match digits = Regex.Match(start, @"\d{0,18}$");
            string prefix = start.Substring(0, digits.Index);
            long number = digits.Length > 0 ? long.Parse(digits.Value, CultureInfo.InvariantCulture) : 0;
            string format = "D" + digits.Length.ToString(CultureInfo.InvariantCulture);
            IsSettingDataFromSerialization = true;
            BeginBulkChange(true);
            try
            {
                for (int row = CurrentRowIndex + 1; row < NumberOfRows; row++)
                {
                    number++;
                    CurrentDataTable.Rows[row][CurrentColumnIndex] = prefix + number.ToString(format, CultureInfo.InvariantCulture);
                }
            }
            finally
            {
                EndBulkChange(true);
                IsSettingDataFromSerialization = false;
            }
        }

        #endregion

        #region Import, export and paste

        /// <summary>
        /// Reads a data file the user picks (delimited text, first line the column names) into
        /// the current table, linked to that file. A table the label type rejects is shown to the
        /// user and kept out when the result says it cannot be used.
        /// </summary>
        public void Import()
        {
            string path;
            string folder = _aggregator != null && _aggregator.LinkSource != null ? Path.GetDirectoryName(_aggregator.LinkSource.FileName) : string.Empty;
            if (!UserInteraction.OpenFileDialog(string.Empty, ".csv", MiscLoc.DataFileFilter, folder, out path))
            {
                return;
            }
            DymoOleDataSource source = new DymoOleDataSource(path);
            DataTable table;
            try
            {
                table = source.GetDataTable();
            }
            catch (IOException ex)
            {
                Logger.Exception(ex);
                UserInteraction.ShowExceptionMessage(ex);
                return;
            }
            DataValidationResult result = DataValidationService.ValidateDataTable(table);
            if (!result.IsValid)
            {
                UserInteraction.ShowWarnMessage(result.Message, result.Caption, MessageBoxButton.OK);
                if (!result.CanContinue)
                {
                    return;
                }
            }
            if (!IsFirstRowAsHeader)
            {
                DemoteHeader(table);
            }
            SetData(new DataAggregator(table, source));
            _headerFromData = IsFirstRowAsHeader;
            EventAggregator.GetEvent<DataFilePathChangeEvent>().Publish(path);
        }

        /// <summary>
        /// Writes the current table to a file the user picks, as comma-separated text that Import
        /// reads back: a line of column names, then one line for each row.
        /// </summary>
        public void Export()
        {
            DataTable table = CurrentDataTable;
            string path;
            if (table == null || !UserInteraction.SaveFileDialog(table.TableName, ".csv", MiscLoc.DataFileFilter, string.Empty, null, out path))
            {
                return;
            }
            StringBuilder text = new StringBuilder();
            text.AppendLine(string.Join(",", table.Columns.Cast<DataColumn>().Select(column => CsvField(column.ColumnName))));
            foreach (DataRow row in LiveRows(table))
            {
                text.AppendLine(string.Join(",", row.ItemArray.Select(value => CsvField(Convert.ToString(value, CultureInfo.InvariantCulture)))));
            }
            File.WriteAllText(path, text.ToString(), Encoding.UTF8);
            EventAggregator.GetEvent<DataFilePathChangeEvent>().Publish(path);
        }

        public bool ReadyToPasteData
        {
            get { return CurrentDataTable != null && Clipboard.ContainsText(); }
        }

        /// <summary>
        /// Pastes cells copied from a spreadsheet (rows on lines, cells split by tabs) from the
        /// current cell on, adding rows as needed; cells past the last column are left out. A
        /// single value is pasted into the cell being edited, the TextBox txtObj, as usual.
        /// </summary>
        public void PasteDataFromExcel(object txtObj)
        {
            TextBox textBox = (TextBox)txtObj;
            string text = Clipboard.GetText().Replace("\r\n", "\n").Replace('\r', '\n').TrimEnd('\n');
            if (text.Length == 0)
            {
                return;
            }
            if (text.IndexOf('\t') < 0 && text.IndexOf('\n') < 0)
            {
                textBox.SelectedText = text;
                return;
            }
            string[][] cells = text.Split('\n').Select(line => line.Split('\t')).ToArray();
            EnsureTable();
            DataTable table = CurrentDataTable;
            int firstRow = Math.Max(0, CurrentRowIndex);
            int firstColumn = Math.Max(0, Math.Min(CurrentColumnIndex, table.Columns.Count - 1));
            BeginBulkChange(true);
            try
            {
                while (table.Rows.Count < firstRow + cells.Length)
                {
                    table.Rows.Add(table.NewRow());
                }
                for (int row = 0; row < cells.Length; row++)
                {
                    for (int column = 0; column < cells[row].Length && firstColumn + column < table.Columns.Count; column++)
                    {
                        table.Rows[firstRow + row][firstColumn + column] = cells[row][column];
                    }
                }
                RunDataTableValidation();
            }
            finally
            {
                EndBulkChange(true);
            }
            // The cell being edited keeps what was pasted into it when the edit is committed.
            textBox.Text = cells[0][0];
        }

        #endregion

        #region Logs

        private string LogZipFileName
        {
            get { return Path.ChangeExtension(Logger.LogFileName, ".zip"); }
        }

        /// <summary>
        /// Puts the application log into a new zip beside it.
        /// </summary>
        public void GenerateLogs()
        {
            File.Delete(LogZipFileName);
            FileToZip(Logger.LogFileName);
        }

        /// <summary>
        /// Adds a file (one still being written, too) to the log zip, replacing an entry of the
        /// same name.
        /// </summary>
        public void FileToZip(string fileToAdd)
        {
            using (ZipArchive zip = ZipFile.Open(LogZipFileName, ZipArchiveMode.Update))
            using (FileStream source = new FileStream(fileToAdd, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            {
                string name = Path.GetFileName(fileToAdd);
                ZipArchiveEntry old = zip.GetEntry(name);
                if (old != null)
                {
                    old.Delete();
                }
                using (Stream entry = zip.CreateEntry(name).Open())
                {
                    source.CopyTo(entry);
                }
            }
        }

        /// <summary>
        /// Deletes the log and its zip; logging starts again in a new file.
        /// </summary>
        public void ClearAllLogs()
        {
            Logger.CloseLogs();
            File.Delete(Logger.LogFileName);
            File.Delete(LogZipFileName);
            Logger.OpenLogs();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Makes aggregator the current data and validates it. A replaced table that held other
        /// data is kept for recall; the first row becomes current, or the same row when only the
        /// linked file changed.
        /// </summary>
        private void SetData(DataAggregator aggregator)
        {
            if (aggregator == _aggregator)
            {
                return;
            }
            DataTable table = aggregator == null ? null : aggregator.DataTable;
            bool sameTable = DataTableComparer.Compare(CurrentDataTable, table);
            bool changed = !Equals(_aggregator, aggregator);
            int rowIndex = CurrentRowIndex;
            BeginBulkChange(false);
            try
            {
                if (!sameTable && CloneWorthy(CurrentDataTable))
                {
                    OldDataTable = CurrentDataTable.Copy();
                }
                Track(CurrentDataTable, false);
                _aggregator = aggregator;
                Track(table, true);
                _currentRow = RowAt(sameTable ? Math.Max(rowIndex, 0) : 0);
                _headerFromData = false;
                RunDataTableValidation();
                if (changed && _suppressDepth == 0)
                {
                    EventAggregator.GetEvent<DataTableChangedEvent>().Publish(new DataTableChanges());
                }
            }
            finally
            {
                EndBulkChange(false);
            }
        }

        private void EnsureTable()
        {
            if (CurrentDataTable == null)
            {
                ReplaceDataTable(CreateDefaultDataTable());
            }
        }

        /// <summary>
        /// A new label type starts from its default table; the old one can be recalled.
        /// </summary>
        private void HandleLabelTypeChanged(ILabelType labelType)
        {
            if (labelType != _labelType)
            {
                _labelType = labelType;
                ReplaceDataTable(CreateDefaultDataTable());
            }
        }

        private DataRow RowAt(int index)
        {
            return index >= 0 && index < NumberOfRows ? CurrentDataTable.Rows[index] : null;
        }

        private static IEnumerable<DataRow> LiveRows(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Where(row => row.RowState != DataRowState.Deleted);
        }

        private List<int> InvalidRowIndexes()
        {
            DataTable table = CurrentDataTable;
            return table == null ? new List<int>()
                : ListOfInvalidRows.Select(row => table.Rows.IndexOf(row)).Where(index => index >= 0).OrderBy(index => index).ToList();
        }

        private string DefaultColumnName
        {
            get
            {
                ILabelType labelType = LabelTypeService.CurrentLabelType;
                return labelType == null ? Loc.DefaultColumnName : labelType.DefaultColumnName;
            }
        }

        private void SetColumnCount(DataTable table, int count, bool clearMappings)
        {
            int number = table.Columns.Count;
            while (table.Columns.Count < count)
            {
                string name;
                do
                {
                    name = DefaultColumnName + " " + (++number).ToString(CultureInfo.InvariantCulture);
                }
                while (table.Columns.Contains(name));
                table.Columns.Add(name, typeof(string));
            }
            while (table.Columns.Count > count)
            {
                DataColumn column = table.Columns[table.Columns.Count - 1];
                if (clearMappings)
                {
                    DataTableColumnsCollectionChanging(new CollectionChangeEventArgs(CollectionChangeAction.Remove, column));
                }
                table.Columns.Remove(column);
            }
        }

        /// <summary>
        /// The first row's texts become the column names (an empty or repeated one gets a default
        /// name) and the row is removed.
        /// </summary>
        private void PromoteHeader(DataTable table)
        {
            if (table.Rows.Count > 0)
            {
                DataRow first = table.Rows[0];
                List<string> names = new List<string>();
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    string name = Convert.ToString(first[i], CultureInfo.InvariantCulture).Trim();
                    names.Add(name.Length == 0 || names.Contains(name) ? DefaultColumnName + " " + (i + 1).ToString(CultureInfo.InvariantCulture) : name);
                }
                RenameColumns(table, names);
                table.Rows.Remove(first);
            }
            _headerFromData = true;
        }

        /// <summary>
        /// The column names go into a new first row (text columns only) and the columns get
        /// default names.
        /// </summary>
        private void DemoteHeader(DataTable table)
        {
            DataRow header = table.NewRow();
            List<string> names = new List<string>();
            for (int i = 0; i < table.Columns.Count; i++)
            {
                if (table.Columns[i].DataType == typeof(string))
                {
                    header[i] = table.Columns[i].ColumnName;
                }
                names.Add(DefaultColumnName + " " + (i + 1).ToString(CultureInfo.InvariantCulture));
            }
            RenameColumns(table, names);
            table.Rows.InsertAt(header, 0);
            _headerFromData = false;
        }

        /// <summary>
        /// Renames in two steps, so that a new name may be one that another column has now.
        /// </summary>
        private static void RenameColumns(DataTable table, IList<string> names)
        {
            foreach (DataColumn column in table.Columns)
            {
                column.ColumnName = Guid.NewGuid().ToString("N");
            }
            for (int i = 0; i < names.Count; i++)
            {
                table.Columns[i].ColumnName = names[i];
            }
        }

        private static string CsvField(string value)
        {
            return value.IndexOfAny(new[] { ',', ';', '"', '\t' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        #endregion

        #region Edits made on the table

        private void Track(DataTable table, bool attach)
        {
            if (table == null)
            {
                return;
            }
            if (attach)
            {
                table.ColumnChanging += Table_ColumnChanging;
                table.ColumnChanged += Table_ColumnChanged;
                table.RowChanging += Table_RowChanging;
                table.RowChanged += Table_RowChanged;
                table.RowDeleting += Table_RowDeleting;
                table.RowDeleted += Table_RowDeleted;
                table.Columns.CollectionChanged += Table_ColumnsChanged;
            }
            else
            {
                table.ColumnChanging -= Table_ColumnChanging;
                table.ColumnChanged -= Table_ColumnChanged;
                table.RowChanging -= Table_RowChanging;
                table.RowChanged -= Table_RowChanged;
                table.RowDeleting -= Table_RowDeleting;
                table.RowDeleted -= Table_RowDeleted;
                table.Columns.CollectionChanged -= Table_ColumnsChanged;
            }
        }

        /// <summary>
        /// An edit from outside the service's own changes opens a bulk change before the table
        /// changes, so that the undo service sees the data as it was.
        /// </summary>
        private void OpenEdit()
        {
            if (!_editOpen && _suppressDepth == 0)
            {
                _editOpen = true;
                BeginBulkChange(true);
            }
        }

        private void CloseEdit(bool validate)
        {
            if (_editOpen)
            {
                _editOpen = false;
                if (validate)
                {
                    RunDataTableValidation();
                }
                EndBulkChange(true);
            }
        }

        private void Table_ColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Row.RowState != DataRowState.Detached)
            {
                OpenEdit();
            }
        }

        private void Table_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (_editOpen)
            {
                EventAggregator.GetEvent<DataTableColumnChangedEvent>().Publish(e.Column);
            }
        }

        private void Table_RowChanging(object sender, DataRowChangeEventArgs e)
        {
            if (e.Action == DataRowAction.Add)
            {
                OpenEdit();
            }
        }

        /// <summary>
        /// A cell edit ends when its row's edit is committed, so that the data read at the end
        /// holds the new values.
        /// </summary>
        private void Table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            if (e.Action == DataRowAction.Add)
            {
                CloseEdit(true);
            }
            else if (e.Action == DataRowAction.Change && _editOpen)
            {
                if (e.Row == _currentRow)
                {
                    EventAggregator.GetEvent<DataTableRowChangedEvent>().Publish(e.Row);
                }
                CloseEdit(false);
            }
        }

        private void Table_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            OpenEdit();
        }

        private void Table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            CloseEdit(true);
        }

        /// <summary>
        /// Columns added or removed on the table from outside the service.
        /// </summary>
        private void Table_ColumnsChanged(object sender, CollectionChangeEventArgs e)
        {
            if (_suppressDepth == 0)
            {
                RunDataTableValidation();
                EventAggregator.GetEvent<DataTableChangedEvent>().Publish(new DataTableChanges());
            }
        }

        #endregion
    }
}
