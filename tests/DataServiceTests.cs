/*
 * Runs the composed data service against a small label type declared here. Each test gets the
 * service from Data, which makes that label type current if it isn't already and then replaces the
 * service's table with one built from the given rows. The test then checks rows, columns,
 * navigation, row errors and the data events that an EventRecorder collects while it is alive. The
 * service instance is shared by all tests, so any state one test leaves behind is reset by Data or
 * set explicitly in the next.
 */
using System.Data;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.Data;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.Misc;
using DYMO.Rhino.Services.UndoService;
using DYMO.WPFCommon.DataSourceClasses;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace DYMO.Tests;

public class DataServiceTests
{
    /// <summary>
    /// A label type with two "Field" columns by default; a table of more than three columns breaks
    /// its rules, and a row whose first cell is "bad" gets a row error.
    /// </summary>
    private sealed class DataTestLabelType : BaseLabelType<EditorState>
    {
        public DataTestLabelType()
        {
            DisplayName = "Data test";
        }

        public override int DefaultNumberOfColumns => 2;

        public override string DefaultColumnName => "Field";

        /// <summary>
        /// This runs on every validation. Each call rewrites RowError on every row, using an empty
        /// string for rows that pass, so a row no longer "bad" loses its earlier error. Apart from
        /// that, only the column count decides the result: with four columns the table fails and
        /// the service reports IsErrorLoading.
        /// </summary>
        public override DataValidationResult ValidateDataTable(DataTable dataTable, EditorState editorState)
        {
            foreach (DataRow row in dataTable.Rows)
            {
                // Equals(object, object) compares the cell with the string "bad", so an empty cell
                // (DBNull) or any other value gets no error.
                row.RowError = Equals(row[0], "bad") ? "bad value" : string.Empty;
            }
            return dataTable.Columns.Count > 3 ? new DataValidationResult(false, "Too many columns", "At most three") : DataValidationResult.Default;
        }
    }

    /// <summary>
    /// Names the data events in the order they are published while it is alive.
    /// </summary>
    private static EventRecorder EventLog() => new EventRecorder()
        .Watch<DataServiceBulkChangeBegin, bool>(_ => "begin")
        .Watch<DataServiceBulkChangeEnd, bool>(_ => "end")
        .Watch<DataTableChangedEvent, DYMO.Common.DataTableChanges>(_ => "changed")
        .Watch<DataTableRowChangedEvent, DataRow>(row => "row " + row?[0])
        .Watch<DataTableColumnChangedEvent, DataColumn>(column => "column " + column.ColumnName)
        .Watch<DataTableColumnRenamedEvent, bool>(_ => "renamed")
        .Watch<DataTableRowValidationStatusChangedEvent, List<DataRow>>(rows => "invalid " + rows.Count);

    /// <summary>
    /// A single instance is kept so that the reference check in Data sees the type is already
    /// current and skips the switch.
    /// </summary>
    private static readonly DataTestLabelType LabelType = new();

    /// <summary>
    /// The service with the test label type current and a table of the given rows in columns
    /// "Field 1", "Field 2"...
    /// </summary>
    private static IDataService Data(params string[][] rows)
    {
        var labelTypes = Composition.Get<ILabelTypeService>();
        if (labelTypes.CurrentLabelType != LabelType)
        {
            // A clean job, so that the switch asks nothing.
            Composition.Get<IJobFileService>().DirtyFlag = false;
            labelTypes.CurrentLabelType = LabelType;
        }
        var data = Composition.Get<IDataService>();
        // These are reset on every call because one test turns the header flag off and the service
        // outlives each test.
        data.IsFirstRowAsHeader = true;
        data.CurrentColumnIndex = 0;
        var table = new DataTable();
        // The column count is the widest row but at least two. With no rows, DefaultIfEmpty gives
        // 0, so Data() gets two empty columns. Data(["a"]) also gets two, with its second cell
        // left DBNull.
        for (int i = 1; i <= Math.Max(2, rows.Select(r => r.Length).DefaultIfEmpty().Max()); i++)
        {
            table.Columns.Add("Field " + i);
        }
        foreach (string[] row in rows)
        {
            // Cells fill the leading columns in order, and any further cells of the row stay
            // DBNull.
            table.Rows.Add(row);
        }
        data.ReplaceDataTable(table);
        return data;
    }

    private static string[] Names(IDataService data) => data.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();

    private static string[] Column(IDataService data, int column) => data.CurrentDataTable.Rows.Cast<DataRow>().Select(r => r[column] as string).ToArray();

    [Fact]
    public void DefaultTable_HasTheLabelTypesColumns_AndAddedRowsAreOneChange()
    {
        var data = Data();
        DataTable table = data.CreateDefaultDataTable();
        Assert.Equal(new[] { "Field 1", "Field 2" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        Assert.Single(table.Rows);

        using var log = EventLog();
        // The rows are added to an empty table. They are published as a single bulk change, and
        // the current row stays at index 0.
        data.AddRowsToDataTable(2);
        Assert.Equal(2, data.NumberOfRows);
        Assert.Equal(0, data.CurrentRowIndex);
        Assert.Equal(new[] { "begin", "changed", "end" }, log.Entries);
    }

    [Fact]
    public void Navigation_MovesRowByRow_AndStopsAtTheEnds()
    {
        var data = Data(["a"], ["b"], ["c"]);
        using var log = EventLog();
        Assert.False(data.PreviousRowAvailable);
        // From a, two moves reach c. The third move, at the end, publishes no row.
        data.HighlightNextRow();
        data.HighlightNextRow();
        data.HighlightNextRow();
        Assert.False(data.NextRowAvailable);
        // Setting an index past the last row publishes nothing, and the previous-row move from
        // there lands on b.
        data.CurrentRowIndex = 7;
        data.HighlightPreviousRow();
        Assert.Equal(new[] { "row b", "row c", "row b" }, log.Entries);
    }

    [Fact]
    public void RowsWithErrors_AreListed_AndNavigatedInTableOrder()
    {
        // Rows 1 and 3 hold "bad". The error index counts from 1 in table order, so row 1 is error
        // 1 and row 3 is error 2.
        var data = Data(["ok"], ["bad"], ["ok"], ["bad"], ["ok"]);
        Assert.Equal(2, data.ListOfInvalidRows.Count);
        Assert.False(data.IsErrorLoading);

        data.HighlightFirstRowWithError();
        Assert.Equal((1, 1), (data.CurrentRowIndex, data.CurrentLabelErrorIndex));
        Assert.True(data.NextRowAvailableWithError);
        Assert.False(data.PreviousRowAvailableWithError);

        data.CurrentLabelErrorIndex = 2;
        Assert.Equal(3, data.CurrentRowIndex);
        Assert.False(data.NextRowAvailableWithError);
        // Row 4 comes after the last error, and the error index stays at 2.
        data.CurrentRowIndex = 4;
        Assert.Equal(2, data.CurrentLabelErrorIndex);
        Assert.True(data.PreviousRowAvailableWithError);
    }

    [Fact]
    public void Validation_TellsOnlyOfChangedErrors_AndABrokenTablePutsEveryRowInError()
    {
        var data = Data(["ok"], ["bad"], ["ok"]);
        using var log = EventLog();
        // Data already validated this table when it was replaced, and a run that finds the same
        // errors publishes nothing.
        data.RunDataTableValidation();
        Assert.Empty(log.Entries);

        // Four columns break the table rule, so all three rows are published as invalid. Asking
        // for four again returns false because nothing changes. Going back to two leaves only the
        // "bad" row, which is published as one invalid row.
        Assert.True(data.UpdateDataTableStructure(4));
        Assert.True(data.IsErrorLoading);
        Assert.False(data.UpdateDataTableStructure(4));
        data.UpdateDataTableStructure(2);
        Assert.False(data.IsErrorLoading);
        Assert.Equal(new[] { "invalid 3", "invalid 1" }, log.Entries.Where(e => e.StartsWith("invalid")));
    }

    [Fact]
    public void StructureChange_AddsDefaultColumnsAtTheEnd_AndRemovesFromTheEnd()
    {
        var data = Data(["a", "b"]);
        Composition.Get<IDataMappingService>().ReplaceDataMapping(new DataMappingListCollection(), false);
        using var log = EventLog();
        // The new column takes the default name with the next number. Shrinking to one column
        // drops columns from the end and keeps the first cell. Only the two real changes publish
        // "changed"; the repeated request for three columns publishes nothing.
        Assert.True(data.UpdateDataTableStructure(3));
        Assert.Equal(new[] { "Field 1", "Field 2", "Field 3" }, Names(data));
        Assert.False(data.UpdateDataTableStructure(3));
        Assert.True(data.UpdateDataTableStructure(1));
        Assert.Equal(new[] { "Field 1" }, Names(data));
        Assert.Equal("a", data.CurrentRow[0]);
        Assert.Equal(2, log.Entries.Count(e => e == "changed"));
    }

    [Fact]
    public void CellEdit_IsOneChangeThatTheUndoServiceRecords()
    {
        var data = Data(["a"], ["b"]);
        // This clone is taken before the edit and is put back later.
        var before = (DataAggregator)data.CurrentDataAggregator.Clone();
        object atBegin = null;
        var begin = Composition.Get<IEventAggregator>().GetEvent<DataServiceBulkChangeBegin>();
        // ??= keeps only the value seen at the first begin. That value is "a", so the begin is
        // published while the cell still holds its old value.
        var token = begin.Subscribe(_ => atBegin ??= data.CurrentDataTable.Rows[0][0]);
        using (var log = EventLog())
        {
            data.CurrentDataTable.Rows[0][0] = "z";
            begin.Unsubscribe(token);
            Assert.Equal("a", atBegin);
            Assert.Equal(new[] { "begin", "column Field 1", "row z", "changed", "end" }, log.Entries);
        }
        var undo = (UnDoService)Composition.Get<IUndoService>();
        // The top of the undo stack already holds "z", so the record is taken after the edit.
        Assert.Equal("z", undo._stack.Peek().DataTable.DataTable.Rows[0][0]);

        // Undo puts an earlier aggregator back; one with the same data changes nothing.
        using (var log = EventLog())
        {
            data.CurrentDataAggregator = before;
            // This second aggregator holds the same data as the one just set, so it publishes no
            // second "changed".
            data.CurrentDataAggregator = (DataAggregator)before.Clone();
            Assert.Equal("a", data.CurrentRow[0]);
            Assert.Single(log.Entries, "changed");
        }
    }

    [Fact]
    public void DeletingTheCurrentRow_MakesTheRowNowAtItsPlaceCurrent()
    {
        var data = Data(["a"], ["b"], ["c"]);
        data.CurrentRowIndex = 1;
        // Row 1 (b) is current. After deleting it, c sits at index 1 and becomes current. After
        // deleting c, nothing is left at that place and a is current.
        data.CurrentDataTable.Rows[1].Delete();
        Assert.Equal("c", data.CurrentRow[0]);
        data.CurrentDataTable.Rows[1].Delete();
        Assert.Equal("a", data.CurrentRow[0]);
    }

    [Fact]
    public void Recall_BringsBackTheLastTableThatHeldData()
    {
        var data = Data(["kept"]);
        data.ResetDataRecallWindow();
        // The default table and the directly set "Other" table both come after the reset, yet the
        // recall brings back the table holding "kept".
        data.ReplaceDataTable(data.CreateDefaultDataTable());
        data.CurrentDataTable = new DataTable { Columns = { "Other" }, Rows = { "y" } };
        data.RecallLastDataTable();
        Assert.Equal("kept", data.CurrentRow[0]);

        data.ResetDataRecallWindow();
        Assert.False(data.RecallDataTableAvailable);
        // With nothing to recall after a reset, the call throws instead of doing nothing.
        Assert.Throws<InvalidOperationException>(data.RecallLastDataTable);
    }

    [Fact]
    public void DataLayout_MovesTheHeaderBetweenFirstRowAndColumnNames()
    {
        var data = Data(["Name", "Room"], ["Ann", "12"]);
        // With the header flag on, the first row becomes the column names and Ann is left as the
        // only row.
        data.ChangeDataLayout();
        Assert.Equal(new[] { "Name", "Room" }, Names(data));
        Assert.Equal(new[] { "Ann" }, Column(data, 0));

        Composition.Get<IDataMappingService>().ReplaceDataMapping(new DataMappingListCollection(), false);
        using var log = EventLog();
        data.IsFirstRowAsHeader = false;
        // After these two calls the columns carry the label type's default names again and "Name"
        // is back as the first row. Across both calls only one rename is published.
        data.ChangeDataLayout();
        data.ChangeDataLayout();
        Assert.Equal(new[] { "Field 1", "Field 2" }, Names(data));
        Assert.Equal(new[] { "Name", "Ann" }, Column(data, 0));
        Assert.Single(log.Entries, "renamed");
    }

    [Fact]
    public void Serialization_ContinuesTheCurrentCellsNumberDownTheColumn()
    {
        // The number in A-009 keeps its width and counts on down the column, overwriting both the
        // empty cell and "x".
        var data = Data(["A-009"], [""], ["x"]);
        data.OpenSerialization();
        Assert.Equal(new[] { "A-009", "A-010", "A-011" }, Column(data, 0));
    }

    [Fact]
    public void ErrorPaths_LeaveTheDataAsItWas()
    {
        var data = Data(["a"]);
        var foreign = new DataTable { Columns = { "x" }, Rows = { "b" } };
        // A row from another table is refused, and so is a negative row or column count. The
        // assertion that follows shows the row, row count and column count unchanged.
        Assert.Throws<ArgumentException>(() => data.CurrentRow = foreign.Rows[0]);
        Assert.Throws<ArgumentOutOfRangeException>(() => data.AddRowsToDataTable(-1));
        Assert.Throws<ArgumentOutOfRangeException>(() => data.UpdateDataTableStructure(-1));
        Assert.Equal(("a", 1, 2), ((string)data.CurrentRow[0], data.NumberOfRows, data.Columns.Count));
    }
}
