/*
 * Covers the job file service as the shared composition provides it, listening on the shared event
 * aggregator. Watch subscribes a list to one event and queues an unsubscribe for each test's
 * finally block, so later tests don't keep adding to the lists. The tests check when the dirty
 * flag is published, that a job file that can't be parsed is refused without touching the open
 * job, and how linking, refreshing and breaking a CSV data file act on the data service.
 */
using System.IO;
using System.Xml;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.WPFCommon.DataSourceClasses;
using Microsoft.Practices.Prism.Events;
using Xunit;
using Locator = DYMO.CrossPlatform.Common.ServiceLocator.ServiceLocator;

namespace DYMO.Tests;

/// <summary>
/// The job file service as MEF composes it. A job file holds WPF values (the barcode font, label
/// bounds) and its schemas are read as WPF resources, so no job is opened or saved here: these
/// tests cover the dirty flag, a file that is not a job file, and the data file link.
/// </summary>
public class JobFileServiceTests
{
    /// <summary>
    /// Returns the list that collects the event's payloads, and adds the matching unsubscribe to
    /// the caller's list.
    /// </summary>
    private static List<T> Watch<TEvent, T>(List<Action> unsubscribe) where TEvent : CompositePresentationEvent<T>, new()
    {
        var payloads = new List<T>();
        var e = Composition.Get<IEventAggregator>().GetEvent<TEvent>();
        var token = e.Subscribe(payloads.Add);
        unsubscribe.Add(() => e.Unsubscribe(token));
        return payloads;
    }

    [Fact]
    public void DirtyFlag_IsRaisedByARecordedChange_AndPublishedOnlyWhenItChanges()
    {
        var service = Composition.Get<IJobFileService>();
        // The same instance comes back through the composition, Prism's service locator and the
        // cross-platform locator.
        Assert.Same(service, Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<IJobFileService>());
        Assert.Same(service, Locator.Instance.CreateServiceFromInterface<IJobFileService>().Value);
        service.DirtyFlag = false;
        // With a clean job, the prompt returns true.
        Assert.True(service.PromptUserToSaveWork(true));

        var unsubscribe = new List<Action>();
        var dirty = Watch<DirtyFlagChangedEvent, bool>(unsubscribe);
        var undoCount = Composition.Get<IEventAggregator>().GetEvent<UnDoCountChangedEvent>();
        try
        {
            // An undo count of 1 alone leaves the job clean. After the counts reach 3,
            // UpdateDirtyFlagCount raises the flag.
            undoCount.Publish(1);
            Assert.False(service.DirtyFlag);
            undoCount.Publish(2);
            undoCount.Publish(3);
            service.UpdateDirtyFlagCount();
            Assert.True(service.DirtyFlag);
            service.DirtyFlag = false;
        }
        finally
        {
            unsubscribe.ForEach(u => u());
        }
        // Only real changes of the flag are published: true once, then false once.
        Assert.Equal(new[] { true, false }, dirty);
    }

    [Fact]
    public void OpenJobFile_OfABrokenFileThrows_AndLeavesTheJobAsItWas()
    {
        var service = Composition.Get<IJobFileService>();
        service.DirtyFlag = false;
        string path = Path.Combine(Composition.DataHome, "broken.GenJob");
        File.WriteAllText(path, "<JobFile><Name>broken</Name>");
        string openPath = service.JobFileFullPath;

        var unsubscribe = new List<Action>();
        var loading = Watch<JobFileLoadingEvent, bool>(unsubscribe);
        var loaded = Watch<JobFileLoadedEvent, bool>(unsubscribe);
        try
        {
            // The XML error reaches the caller wrapped in an InvalidDataException.
            var error = Assert.Throws<InvalidDataException>(() => service.OpenJobFile(path));
            Assert.IsType<XmlException>(error.InnerException);
        }
        finally
        {
            unsubscribe.ForEach(u => u());
        }
        // No loading events are published, and the path and dirty flag show the open job
        // untouched.
        Assert.Empty(loading.Concat(loaded));
        Assert.False(service.IsJobFileLoading());
        Assert.Equal(openPath, service.JobFileFullPath);
        Assert.False(service.DirtyFlag);
    }

    [Fact]
    public void Link_RefreshReadsTheDataFileAgain_AndBreakKeepsTheData()
    {
        LabelServiceTests.UsePlainLabelType();
        var service = Composition.Get<IJobFileService>();
        var data = Composition.Get<IDataService>();
        // Starting unlinked means the first link event recorded is the one set below.
        service.BreakLink();
        string csv = Path.Combine(Composition.DataHome, "rooms.csv");
        File.WriteAllLines(csv, new[] { "Name,Room", "Ann,12", "Bob,14" });

        var unsubscribe = new List<Action>();
        var linked = Watch<LinkSourceFileChangedEvent, DymoOleDataSource>(unsubscribe);
        try
        {
            service.LinkSource = new DymoOleDataSource(csv);
            Assert.True(service.IsLinkFile);
            Assert.Equal(csv, service.DataFileFullPath);

            service.RefreshLink();
            // The first line of the file gives the column names, and its two data lines become
            // rows.
            Assert.Equal(new object[] { "Ann", "Bob" }, data.CurrentDataTable.Rows.Cast<System.Data.DataRow>().Select(r => r["Name"]));
            File.AppendAllLines(csv, new[] { "Cy,16" });
            // The refresh reads the file again and picks up the appended line.
            service.RefreshLink();
            Assert.Equal(3, data.NumberOfRows);

            service.BreakLink();
            // After the break, a refresh reloads nothing and the three rows stay.
            service.RefreshLink();
        }
        finally
        {
            unsubscribe.ForEach(u => u());
            // Clearing the flag here means the next test's label-type switch asks nothing.
            service.DirtyFlag = false;
        }
        Assert.False(service.IsLinkFile);
        Assert.Null(service.DataFileFullPath);
        Assert.Equal(3, data.NumberOfRows);
        // Setting the link publishes the source, whose file name is the CSV path. Breaking the
        // link publishes null.
        Assert.Equal(new[] { csv, null }, linked.Select(l => l?.FileName));
    }
}
