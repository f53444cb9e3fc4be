/*
 * Owns the data table that fills labels. It holds the current and previous tables and the current
 * row, column and error positions. It also handles navigation, import, export, paste from
 * spreadsheets, recall of the last table, serialization and logs. The availability flags report
 * where the current row stands, so that commands can be enabled or disabled.
 */
using System.Collections.Generic;
using System.Data;

namespace DYMO.Rhino.Common.Interfaces.Services
{
    public interface IDataService
    {
        #region Public Properties

        DataTable CurrentDataTable { get; set;  }

        /// <summary>
        /// The aggregator is held beside the table and can be replaced on its own.
        /// </summary>
        Data.DataAggregator CurrentDataAggregator { get; set; }

        DataTable OldDataTable { get; set; }

        #endregion Public Properties

        #region Public Methods

        DataTable CreateDefaultDataTable();

        #endregion Public Methods

        DataRow CurrentRow { get; set; }

        int NumberOfRows { get; }

        DataColumnCollection Columns { get; }

        object ImportedVM { get; set; }

        void Import();

        void Export();

        void FileToZip(string fileToAdd);

        void GenerateLogs();
        
        void ClearAllLogs();

        /// <summary>
        /// txtObj is the System.Windows.Controls.TextBox of the cell being edited; typed object so
        /// that implementations load where WPF is absent.
        /// </summary>
        void PasteDataFromExcel(object txtObj);

        /// <summary>
        /// Reports whether the given table is worth cloning.
        /// </summary>
        bool CloneWorthy(DataTable table);

        /// <summary>
        /// These flags say whether moving to the next or previous row, or to the next or previous
        /// row with an error, is possible from the current row.
        /// </summary>
        bool NextRowAvailable{ get; }
        bool PreviousRowAvailable { get; }
        bool NextRowAvailableWithError { get; }
        bool PreviousRowAvailableWithError { get; }
        bool CanClearAllMapping { get; }

        /// <summary>
        /// CurrentRowIndex and CurrentLabelErrorIndex are settable, so callers can jump straight to
        /// a row or to an error.
        /// </summary>
        int CurrentRowIndex { get; set; }
        int CurrentLabelErrorIndex { get; set; }

        void RecallLastDataTable();
        void ChangeDataLayout();
        void ClearAllMapping();
        bool RecallDataTableAvailable { get; }
        bool ReadyToPasteData { get; }

        /// <summary>
        /// Reshapes the table to the given number of columns and reports through its result whether
        /// it did.
        /// </summary>
        bool UpdateDataTableStructure(int numColumns);

        int CurrentColumnIndex { get; set; }

        /// <summary>
        /// Holds the rows found invalid, and it can be replaced as a whole.
        /// </summary>
        List<DataRow> ListOfInvalidRows { get; set; }

        /// <summary>
        /// Takes the collection change args from a column collection change, so the service can
        /// react before the change applies.
        /// </summary>
        void DataTableColumnsCollectionChanging(System.ComponentModel.CollectionChangeEventArgs args);
        void ReplaceDataTable(DataTable table);
        /// <summary>
        /// Begin and End form a pair around many edits, with the same suppressEvents value.
        /// </summary>
        void BeginBulkChange(bool suppressEvents);
        void EndBulkChange(bool suppressEvents);
        string CurrentDropType { get; set; }
        bool IsFirstRowAsHeader { get; set; }
        bool IsDataTableEmpty();

        /// <summary>
        /// Row index under the mouse; it is separate from CurrentRowIndex.
        /// </summary>
        int CurrentMouseOverRowIndex { get; set; }
        void ResetDataRecallWindow();

        void RunDataTableValidation();

        /// <summary>
        /// These move the highlight: one row forward, one row back, or to the first row that has an
        /// error.
        /// </summary>
        void HighlightNextRow();
        void HighlightPreviousRow();
        void HighlightFirstRowWithError();

        bool IsRecallDialogOff { get; set; }
        /// <summary>
        /// Appends the given number of rows to the current table.
        /// </summary>
        void AddRowsToDataTable(int rowsToAdd);

        bool ReadyToSerialization { get; }
        void OpenSerialization();

        bool IsSettingDataFromSerialization { get; set; }

        bool IsErrorLoading { get; set; }
    }
}
