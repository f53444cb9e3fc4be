/*
 * Exercises the shared library through the composed services that `Composition` provides:
 * settings, the event aggregator, the printer simulator and XML serialization. A printer sync is
 * pointed at simulator folders through two settings, runs in the background and signals its end
 * through `MutexReleasedEvent`; its local cache is then checked. Editor state and data tables are
 * written into one job-file element and read back in the same order. The other tests check that
 * state changes and clones keep equality, that a label-range string turns into zero-based indexes,
 * and that a missing folder, a bare template and null tables are handled.
 */
using System.Data;
using System.IO;
using System.Xml;
using DYMO.Common;
using DYMO.Printer.Communication.Base.Enums;
using DYMO.Printer.Communication.Base.FileSystem;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Data;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.HelperClasses;
using DYMO.Rhino.Common.Printers.PrinterCommunication;
using DYMO.Rhino.Common.Templates;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace DYMO.Tests;

public class RhinoCommonTests
{
    [Fact]
    public void SyncWithPrinter_CopiesTemplatesAndImagesOfTheSimulatedPrinter()
    {
        var settings = Composition.Get<IApplicationSettings>();
        // The simulated printer's libraries are folders under the test data home, and the two
        // settings below point the simulator at them.
        string printerTemplates = Directory.CreateDirectory(Path.Combine(Composition.DataHome, "printer", "Templates")).FullName;
        string printerImages = Directory.CreateDirectory(Path.Combine(Composition.DataHome, "printer", "Images")).FullName;
        File.WriteAllText(Path.Combine(printerTemplates, "Asset.ATTemplate"), "<x/>");
        // A file without the template extension; the final assertion expects it not to reach the
        // cache.
        File.WriteAllText(Path.Combine(printerTemplates, "notes.txt"), "not a template");
        File.WriteAllText(Path.Combine(printerImages, "logo.png"), "png");
        settings.SetStringValue("FakePrinterTemplateLibraryPath", printerTemplates);
        settings.SetStringValue("FakePrinterImageLibraryPath", printerImages);

        // The sync returns before it finishes, so the test blocks until the mutex-released event
        // fires, or fails after 30 seconds.
        using var released = new ManualResetEventSlim();
        Composition.Get<IEventAggregator>().GetEvent<MutexReleasedEvent>().Subscribe(_ => released.Set());
        new SyncWithPrinter().SycToPrinter("DYMO XTL 500", true);
        Assert.True(released.Wait(TimeSpan.FromSeconds(30)));

        // The cache is the device's folder under DYMO in the user's application data; the code
        // joins its parts with backslashes, so they are compared as separators here.
        string cache = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"DYMO\", "FakePrinter");
        // Relative paths with forward slashes make the comparison independent of the platform's
        // separator.
        var cached = Directory.GetFiles(cache, "*", SearchOption.AllDirectories).Select(f => Path.GetRelativePath(cache, f).Replace('\\', '/'));
        Assert.Equal(new[] { "Images/logo.png", "Templates/Asset.ATTemplate" }, cached.OrderBy(f => f));
    }

    [Fact]
    public void PrinterCommunicationAdapter_ReadsTheSimulatorOnlyWhileSelectedAndConnected()
    {
        Composition.Get<IApplicationSettings>();
        var adapter = new PrinterCommunicationAdapter("XTLCommunicationLibrary", "DYMO XTL 500");
        // The simulator is a shared singleton, so this value is what the adapter reads once it is
        // allowed to read.
        FakePrinterModel.Instance.BatteryStatus = EBatteryStatus.Low;

        adapter.IsSelectedPrinter = true;
        // Selected but not yet connected, the adapter reports Unknown rather than the simulator's
        // Low.
        Assert.Equal(EBatteryStatus.Unknown, adapter.BatteryStatus);

        adapter.IsPrinterConnected = true;
        Assert.Equal(EBatteryStatus.Low, adapter.BatteryStatus);
        Assert.Equal(EBatteryChargedLevel.eLow, adapter.BatteryChargedLevel);
        // This device id is also the name of the cache folder the sync test reads.
        Assert.Equal("FakePrinter", adapter.GetDeviceID());
    }

    [Fact]
    public void JobFileParts_EditorStateAndDataTableSurviveWritingAndReading()
    {
        var state = new EditorState("QuickLabelEditor");
        state.SetValue("FontSize", 14.5);
        state.SetValue("Orientation", PaperOrientation.Landscape);
        var table = new DataTable();
        table.Columns.Add("Name", typeof(string));
        table.Columns.Add("Count", typeof(int));
        table.Rows.Add("first", 1);
        table.Rows.Add("second", 2);
        var data = new LabelDataTable { DataTable = table };

        var text = new StringWriter();
        // Both parts go under one root element, so they must be read back in the order they were
        // written.
        using (var writer = XmlWriter.Create(text))
        {
            writer.WriteStartElement("JobFile");
            writer.Serialize(state);
            writer.Serialize(data);
            writer.WriteEndElement();
        }
        using var reader = XmlReader.Create(new StringReader(text.ToString()));
        // Reading past the start tag leaves the reader on the first child, where each Deserialize
        // call takes one part in turn.
        reader.ReadStartElement("JobFile");
        var readState = reader.Deserialize<EditorState>();
        var readData = reader.Deserialize<LabelDataTable>();

        Assert.Equal("QuickLabelEditor", readState.EditorName);
        Assert.True(readState.EqualWithDetails(state, out var differences), string.Join(",", differences));
        Assert.Equal(PaperOrientation.Landscape, readState.GetValue<PaperOrientation>("Orientation"));
        Assert.Equal(data, readData);
        // The Count column keeps its int type through XML; a string "2" would fail this.
        Assert.Equal(2, readData.DataTable.Rows[1]["Count"]);
    }

    [Fact]
    public void EditorState_ReportsChangedPropertiesAndCopiesIntoAnotherEditor()
    {
        var state = new EditorState("A");
        var changed = new List<string>();
        state.PropertyChanged += (_, e) => changed.Add(e.PropertyName);
        state.SetValue("FontSize", 10.0);
        // Setting the same value again raises no event, so FontSize appears once in the list.
        state.SetValue("FontSize", 10.0);
        // The clone is taken before SymmetricLabel changes, so that property is its only
        // difference.
        var copy = (EditorState)state.Clone();
        state.SymmetricLabel = true;

        Assert.Equal(new[] { "FontSize", EditorState.SYMMETRICLABEL }, changed);
        Assert.True(state.IsCoreProperty("FontSize"));
        Assert.False(copy.EqualWithDetails(state, out var differences));
        Assert.Equal(new[] { EditorState.SYMMETRICLABEL }, differences);

        var other = new EditorState("B");
        state.CopyPropertiesToOther(other);
        Assert.Equal(10.0, other.GetValue<double>("FontSize"));
        Assert.True(other.SymmetricLabel);
    }

    [Fact]
    public void TemplatePack_ReadsBackATemplateWithNoProperties()
    {
        var pack = new TemplatePack { Version = "1", LabelType = "QuickLabelEditor" };
        pack.Templates.Add(new LabelTemplate { LabelType = "QuickLabelEditor", Version = "1", EditorState = new EditorState("QuickLabelEditor") });
        string xml = XMLSerializationHelpers.SerializeToString(pack);

        // Reading runs on a task with a timeout, so a reader that never returns fails the test
        // instead of hanging it.
        var reading = Task.Run(() => XMLSerializationHelpers.DeserializeFromString<TemplatePack>(xml));
        Assert.True(reading.Wait(TimeSpan.FromSeconds(10)));
        Assert.Equal("QuickLabelEditor", Assert.Single(reading.Result.Templates).EditorState.EditorName);
    }

    [Fact]
    public void PrinterFileTree_OfAMissingFolderIsEmpty()
    {
        // A folder that does not exist yields an empty tree rather than an exception.
        Assert.Empty(new DirectoryType(Path.Combine(Composition.DataHome, "no such folder")).Children);
    }

    [Fact]
    public void LabelRangeHelper_TurnsOneBasedRangesIntoIndexes()
    {
        Assert.Matches(LabelRangeHelper.LabelRangeRegex, "1-3,5");
        Assert.DoesNotMatch(LabelRangeHelper.LabelRangeRegex, "1-");
        // One-based "1-3,5" covers labels 1, 2, 3 and 5, which become indexes 0, 1, 2 and 4.
        Assert.Equal(new[] { 0, 1, 2, 4 }, LabelRangeHelper.ProcessList("1-3,5"));
        // A descending range yields only its start: label 5, index 4.
        Assert.Equal(new[] { 4 }, LabelRangeHelper.ProcessList("5-2"));
        // Zero, negative numbers and numbers beyond the labels all give no index.
        Assert.Empty(LabelRangeHelper.ProcessList("0,-1,99999"));
    }

    [Fact]
    public void DataAggregator_ComparesTablesAndClonesThem()
    {
        var table = new DataTable();
        table.Columns.Add("A");
        table.Rows.Add("x");
        var aggregator = new DataAggregator(table, null);
        var clone = (DataAggregator)aggregator.Clone();

        Assert.Equal(aggregator, clone);
        // The clone has its own table, so editing its cell leaves the original unchanged and the
        // two unequal.
        Assert.NotSame(table, clone.DataTable);
        clone.DataTable.Rows[0][0] = "y";
        Assert.NotEqual(aggregator, clone);
        Assert.Equal(new DataAggregator(null, null), new DataAggregator(null, null));
    }
}
