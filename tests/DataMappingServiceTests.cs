/*
 * Tests of the composed data mapping and data validation services. Each test first makes a label
 * type current, through LabelServiceTests.UsePlainLabelType or TestLabelType.MakeCurrent, and
 * resets the mapping state. It then records the events published while it acts, through
 * EventRecorder, and checks the recorded entries. Targets builds mapping lists that name targets
 * only, and Table builds small tables with numbered columns. Changed turns each mapping change
 * into a string that the tests can compare.
 */
using System.Data;
using System.ComponentModel.Composition;
using DYMO.Common;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.Misc;
using DYMO.Rhino.Services;
using DYMO.WPFCommon.DataSourceClasses;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace DYMO.Tests;

/// <summary>
/// The data mapping and data validation services as MEF composes them. A mapping item that reads a
/// data column holds a WPF text style, and label objects hold WPF values, so no column is mapped
/// onto a label object here: the mappings have targets only, and the tests cover the automapping
/// flag, the mapping events and the label type's rules for tables.
/// </summary>
public class DataMappingServiceTests
{
    /// <summary>
    /// Fetched from Composition on every use, not kept in a field.
    /// </summary>
    private static IDataMappingService Mapping => Composition.Get<IDataMappingService>();

    private static IDataValidationService Validation => Composition.Get<IDataValidationService>();

    /// <summary>
    /// The flag is set before any mapping is added. Each mapping has only a target name, so no data
    /// column is read.
    /// </summary>
    private static DataMappingListCollection Targets(bool autoMapping, params string[] names)
    {
        var mappings = new DataMappingListCollection { AutoMappingOn = autoMapping };
        foreach (string name in names)
        {
            mappings.Add(new DataMapping(name));
        }
        return mappings;
    }

    /// <summary>
    /// For example, Table(2, "a") gives the columns "Field 1" and "Field 2" and one row whose
    /// single value fills the first column; the other cells stay empty.
    /// </summary>
    private static DataTable Table(int columns, params string[] firstCells)
    {
        var table = new DataTable();
        for (int i = 1; i <= columns; i++)
        {
            table.Columns.Add("Field " + i);
        }
        foreach (string cell in firstCells)
        {
            table.Rows.Add(cell);
        }
        return table;
    }

    /// <summary>
    /// The targets a mapping change names, or "automapping" for a change of the flag alone.
    /// </summary>
    private static string Changed(DataMappingChanges changes)
    {
        // Names are sorted so the order of the mappings does not matter: TEXT_2 and TEXT_1 both
        // give "TEXT_1,TEXT_2".
        return changes.Changes.AutoMappingChangesOnly
            ? "automapping"
            : string.Join(",", changes.Changes.Changes.Select(m => m.TargetFieldName).OrderBy(n => n));
    }

    [Fact]
    public void AutoMapping_IsAnnouncedWithItsOldValue_AndOnlyWhenItChanges()
    {
        LabelServiceTests.UsePlainLabelType();
        // Set to false before recording starts, so that the first true is a real change and the
        // repeated true that follows must publish nothing.
        Mapping.AutoMappingOn = false;
        using var log = new EventRecorder()
            .Watch<DataMappingBulkChangeBegin, bool>(_ => "begin")
            .Watch<AutoMappingChangeInitiatedEvent, OldNewValuePair<bool>>(p => $"initiated {p.OldValue}>{p.NewValue}")
            .Watch<AutoMappingChangedEvent, bool>(on => "changed " + on)
            .Watch<DataMappingBulkChangeEnd, bool>(_ => "end");

        Mapping.AutoMappingOn = true;
        Mapping.AutoMappingOn = true;

        Assert.True(Mapping.CurrentDataMapping.AutoMappingOn);
        Assert.Equal(new[] { "begin", "initiated False>True", "changed True", "end" }, log.Entries);
    }

    [Fact]
    public void ReplacedAndClearedMappings_AreAnnouncedWithTheirTargets_ThoughAutomappingChangesToo()
    {
        LabelServiceTests.UsePlainLabelType();
        // Empties the mappings before the recorder starts, so mappings left by earlier tests are
        // not logged.
        Mapping.ReplaceDataMapping(Targets(false), false);
        using var log = new EventRecorder().Watch<DataMappingChangedEvent, DataMappingChanges>(Changed);

        // Editors map the data again only on a change that is not the automapping flag alone.
        Mapping.ReplaceDataMapping(Targets(true, "TEXT_1", "TEXT_2"));
        Assert.True(Mapping.AutoMappingOn);
        // Contains, not Equal, because the same replacement may also publish an "automapping"
        // entry.
        Assert.Contains("TEXT_1,TEXT_2", log.Entries);

        // An editor change clears them and turns automapping off.
        log.Entries.Clear();
        Composition.Get<IEventAggregator>().GetEvent<LabelEditorChangeInitiatedEvent>().Publish("OtherEditor");
        Assert.Empty(Mapping.CurrentDataMapping);
        Assert.False(Mapping.AutoMappingOn);
        // The cleared targets are still named in the change that clears them.
        Assert.Contains("TEXT_1,TEXT_2", log.Entries);
    }

    [Fact]
    public void MappingsSetAsCurrent_AnnounceTheirOwnChanges_AndNullIsRefused()
    {
        LabelServiceTests.UsePlainLabelType();
        DataMappingListCollection previous = Mapping.CurrentDataMapping;
        Mapping.ReplaceDataMapping(Targets(false), false);
        DataMappingListCollection mappings = Targets(false, "TEXT_1");
        using var log = new EventRecorder().Watch<DataMappingChangedEvent, DataMappingChanges>(Changed);

        Mapping.CurrentDataMapping = mappings;
        Mapping.CurrentDataMapping.Add(new DataMapping("TEXT_2"));
        previous.Add(new DataMapping("TEXT_3"));
        // Distinct allows for a change that is announced more than once. TEXT_3, added to the
        // replaced list, is never announced.
        Assert.Equal(new[] { "TEXT_1", "TEXT_2" }, log.Entries.Distinct());

        // After the null is refused, the current list is the one set before.
        Assert.Throws<ArgumentException>(() => Mapping.CurrentDataMapping = null);
        Assert.Same(mappings, Mapping.CurrentDataMapping);

        // A service whose mappings were never read takes new ones too.
        var unread = (DataMappingService)Activator.CreateInstance(typeof(DataMappingService), nonPublic: true);
        Composition.Services.Container.SatisfyImportsOnce(unread);
        DataMappingListCollection first = Targets(true, "TEXT_1");
        unread.CurrentDataMapping = first;
        Assert.Same(first, unread.CurrentDataMapping);
    }

    [Fact]
    public void Validation_FlagsTheRowsThatBreakTheLabelTypesRule_AndAutomappingFollowsTheResult()
    {
        // The rule marks each row whose first cell is "bad" with a row error. If any row is
        // marked, it returns an invalid result with the caption "Bad rows".
        var labelType = new TestLabelType("Validated", supportsAutomapping: true)
        {
            TableRule = table =>
            {
                var bad = table.Rows.Cast<DataRow>().Where(row => Equals(row[0], "bad")).ToList();
                bad.ForEach(row => row.RowError = "bad value");
                return bad.Count == 0 ? DataValidationResult.Default : new DataValidationResult(false, "Bad rows", "Mend them", false, true);
            }
        };
        labelType.MakeCurrent();
        Mapping.AutoMappingOn = true;
        // Only the second row breaks the rule, which the HasErrors check below shows as false,
        // true.
        DataTable data = Table(1, "ok", "bad");
        using var log = new EventRecorder().Watch<DataValidatedEvent, DataValidationResult>(r => r.IsValid + " " + r.Caption);

        DataValidationResult result = Validation.ValidateDataTable(data);
        Assert.False(result.IsValid);
        Assert.Equal(new[] { false, true }, data.Rows.Cast<DataRow>().Select(row => row.HasErrors));
        Assert.False(Mapping.AutoMappingOn);

        data.Rows[1][0] = "mended";
        // The rule only sets row errors and never clears them, so the test clears the mended row
        // itself.
        data.Rows[1].ClearErrors();
        Assert.True(Validation.ValidateDataTable(data).IsValid);
        Assert.True(Mapping.AutoMappingOn);
        // A valid result has an empty caption, so its entry is "True " with a trailing space.
        Assert.Equal(new[] { "False Bad rows", "True " }, log.Entries);
    }

    [Fact]
    public void JobTables_AreCheckedByTheJobRule_AndATypeWithoutAutomappingLeavesTheFlag()
    {
        // No automapping support is given, so the validations below must leave the flag as it is.
        var labelType = new TestLabelType("Job rule")
        {
            JobTableRule = table => new DataValidationResult(table.Columns.Count <= 2, "Too many columns", "At most two", false, false)
        };
        labelType.MakeCurrent();
        Mapping.AutoMappingOn = true;
        DataTable wide = Table(3, "a");

        // The general check ignores JobTableRule, so three columns pass here but fail the job
        // check, whose result does not allow continuing.
        Assert.True(Validation.ValidateDataTable(wide).IsValid);
        DataValidationResult result = Validation.ValidateJobDataTable(wide);
        Assert.False(result.IsValid);
        Assert.False(result.CanContinue);
        Assert.True(Validation.ValidateJobDataTable(Table(2, "a")).IsValid);
        Assert.True(Mapping.AutoMappingOn);
    }
}
