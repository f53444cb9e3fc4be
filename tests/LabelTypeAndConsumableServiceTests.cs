/*
 * Tests drive the label type, cassette and printer services that Composition hands out, so every
 * test starts with SelectSimulator to fix the printer and cassette strategy first. A test that
 * changes the current label type, the simulated cassette identifier or the strategy puts it back
 * in a finally block, so later tests see the values it found. PlugIns adds test label types to
 * AllLabelTypes only for the span of a using block. Cassette looks cassettes up by LabelID, and
 * Ids turns them back into LabelID arrays, so assertions compare plain strings in service order.
 */
using System.Collections.Specialized;
using System.Data;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.Misc;
using DYMO.Rhino.Common.Printers.PrinterCommunication;
using DYMO.Rhino.Common.Printers.SupportedPrinters;
using DYMO.Rhino.Common.Settings;
using DYMO.Rhino.Services;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace DYMO.Tests;

/// <summary>
/// The label type service and the consumable service as MEF composes them, on the printer
/// simulator: which label types and cassettes fit the current printer, the cassette reported by
/// the printer, and what a cassette change announces and remembers.
/// </summary>
public class LabelTypeAndConsumableServiceTests
{
    /// <summary>
    /// Each access asks Composition again; nothing is cached in this class.
    /// </summary>
    private static ILabelTypeService LabelTypes => Composition.Get<ILabelTypeService>();

    private static ISKUService Cassettes => Composition.Get<ISKUService>();

    private static IPrinterService Printers => Composition.Get<IPrinterService>();

    /// <summary>
    /// The printer simulator (an XTL 300) as the current printer, with the standard cassette
    /// strategy.
    /// </summary>
    private static IGenericPrinter<IConsumable> SelectSimulator()
    {
        Composition.Get<IApplicationSettings>().SetBoolValue(SettingsKeys.USE_FAKE_PRINTER, true);
        Printers.CurrentPrinter = Printers.GetPrinterByName(PrinterService.SIMULATED_PRINTER_NAME);
        // Resetting to Standard here undoes any Preview strategy a failed test may have left
        // behind.
        Cassettes.SetCurrentStrategy(EConsumableStrategyType.Standard);
        return Printers.CurrentPrinter;
    }

    /// <summary>
    /// Single throws when no cassette, or more than one, has this LabelID, so a misspelt id fails
    /// at the lookup.
    /// </summary>
    private static IConsumable Cassette(string labelId) => Cassettes.AllSKUs.Single(sku => sku.LabelID == labelId);

    private static string[] Ids(IEnumerable<IConsumable> cassettes) => cassettes.Select(c => c.LabelID).ToArray();

    /// <summary>
    /// Label types offered as the plug-ins offer theirs, until disposed.
    /// </summary>
    private sealed class PlugIns : IDisposable
    {
        private readonly ILabelType[] _types;

        public PlugIns(params ILabelType[] types)
        {
            _types = types;
            // Types are appended in argument order, which is why the expected lists below keep
            // that order after filtering.
            Array.ForEach(types, LabelTypes.AllLabelTypes.Add);
        }

        /// <summary>
        /// The same instances are removed, so the service's own label types are left untouched.
        /// </summary>
        public void Dispose() => Array.ForEach(_types, t => LabelTypes.AllLabelTypes.Remove(t));
    }

    [Fact]
    public void AvailableLabelTypes_AreThoseThatTheCurrentPrinterAndCassetteAllow()
    {
        IGenericPrinter<IConsumable> simulator = SelectSimulator();
        var tape = new TestLabelType("Tape");
        var heatShrink = new TestLabelType("Heat-shrink", ELabelLayoutType.Cable);
        var notThisTape = new TestLabelType("Not this tape");
        notThisTape.ExcludedSKUs.Add("VinylBlkOnWht24mm");
        var notThisPrinter = new TestLabelType("Not this printer");
        notThisPrinter.ExcludedPrinters.Add(simulator.DriverName);

        using (new PlugIns(tape, heatShrink, notThisTape, notThisPrinter))
        {
            // The 19 mm cassette excludes heat-shrink (cable layout) and notThisPrinter (the
            // simulator's driver is excluded) but keeps tape and notThisTape.
            Cassettes.CurrentSKU = Cassette("VinylBlkOnWht19mm");
            Assert.Equal(new ILabelType[] { tape, notThisTape }, LabelTypes.AvailableLabelTypes);
            // Moving to 24 mm drops notThisTape through its ExcludedSKUs entry, leaving only tape.
            Cassettes.CurrentSKU = Cassette("VinylBlkOnWht24mm");
            Assert.Equal(new ILabelType[] { tape }, LabelTypes.AvailableLabelTypes);
            Cassettes.CurrentSKU = Cassette("HeatShrinkCable_12mm");
            Assert.Equal(new ILabelType[] { heatShrink }, LabelTypes.AvailableLabelTypes);

            // A Rhino tape in the XTL 300: nothing fits.
            Cassettes.CurrentSKU = Cassette("RhinoNylonBlkOnWht24mm");
            Assert.Empty(LabelTypes.AvailableLabelTypes);
        }

        // Built by its own constructor, with a printer and a cassette chosen, before any label type is imported.
        var built = new LabelTypeService(Composition.Get<IDYMOLogging>(), new EventAggregator(), Composition.Get<IJobFileService>(),
            Composition.Get<IApplicationSettings>(), Printers, Cassettes);
        // The printer and cassette are already chosen, so the empty result comes only from
        // AllLabelTypes still being empty in a freshly built service.
        Assert.Empty(built.AvailableLabelTypes);
    }

    [Fact]
    public void LabelTypeThatExcludesThePrinter_MovesToAPrinterForItsLayout_AndTheCassetteFollows()
    {
        IGenericPrinter<IConsumable> simulator = SelectSimulator();
        Cassettes.CurrentSKU = Cassette("VinylBlkOnWht24mm");
        ILabelType previous = LabelTypes.CurrentLabelType;
        var notOnTheXtl = new TestLabelType("Not on the XTL");
        notOnTheXtl.ExcludedPrinters.Add(simulator.DriverName);
        try
        {
            // MakeCurrent on a type that excludes the simulator moves the current printer to the
            // Rhino 6000 and swaps the cassette for a Rhino tape of the same width, 24 mm.
            notOnTheXtl.MakeCurrent();
            Assert.IsType<Rhino6000Printer>(Printers.CurrentPrinter);
            Assert.Equal("RhinoNylonBlkOnWht24mm", Cassettes.CurrentSKU.LabelID);

            // Back on the simulator, the Rhino tape gives way to the XTL 300's own cassette.
            Printers.CurrentPrinter = simulator;
            // The cassette follows the printer back to a vinyl tape the XTL 300 takes, again at 24
            // mm.
            Assert.Equal("VinylBlkOnWht24mm", Cassettes.CurrentSKU.LabelID);
        }
        finally
        {
            // The job is marked clean before the label type is restored, so the change does not
            // stop to ask about saving.
            Composition.Get<IJobFileService>().DirtyFlag = false;
            LabelTypes.CurrentLabelType = previous;
        }
    }

    [Fact]
    public void LabelTypeThatNoOtherPrinterTakes_StillBecomesCurrent_OnThePrinterItHad()
    {
        IGenericPrinter<IConsumable> simulator = SelectSimulator();
        ILabelType previous = LabelTypes.CurrentLabelType;
        // With ObjectLayout and the simulator excluded, no printer is found to move to.
        var everyLayout = new TestLabelType("Every layout, not on the XTL", ELabelLayoutType.ObjectLayout);
        everyLayout.ExcludedPrinters.Add(simulator.DriverName);
        using var log = new EventRecorder().Watch<LabelTypeChangedEvent, ILabelType>(t => t.DisplayName);
        try
        {
            everyLayout.MakeCurrent();
            Assert.Same(everyLayout, LabelTypes.CurrentLabelType);
            Assert.Same(simulator, Printers.CurrentPrinter);
            // Exactly one LabelTypeChangedEvent is raised even though the printer stays put.
            Assert.Equal(new[] { everyLayout.DisplayName }, log.Entries);
        }
        finally
        {
            Composition.Get<IJobFileService>().DirtyFlag = false;
            LabelTypes.CurrentLabelType = previous;
        }
    }

    [Fact]
    public void CassetteInPrinter_IsTheCassetteThePrinterReports_AndNoneForOneItDoesNotKnow()
    {
        IGenericPrinter<IConsumable> simulator = SelectSimulator();
        // FakePrinterModel.Instance is shared, so the inserted identifier is saved here and
        // written back in finally.
        string inserted = FakePrinterModel.Instance.CassetteIdentifier;
        try
        {
            FakePrinterModel.Instance.CassetteIdentifier = "VinylBlkOnWht19mm";
            Assert.Equal("VinylBlkOnWht19mm", Cassettes.CassetteInPrinter.LabelID);

            // The placeholder of the Rhino printer has no device to report one.
            Printers.CurrentPrinter = Printers.GetPrintersByType<Rhino6000Printer>().Single();
            // Switching printers changes what CassetteInPrinter reports; it is read from the
            // current printer each time.
            Assert.Null(Cassettes.CassetteInPrinter);
            Printers.CurrentPrinter = simulator;
            Assert.Equal("VinylBlkOnWht19mm", Cassettes.CassetteInPrinter.LabelID);

            FakePrinterModel.Instance.CassetteIdentifier = "NoSuchCassette";
            // An identifier that matches no known cassette gives null, not an exception.
            Assert.Null(Cassettes.CassetteInPrinter);
        }
        finally
        {
            FakePrinterModel.Instance.CassetteIdentifier = inserted;
        }
    }

    [Fact]
    public void CassetteChange_IsOneBulkChangeThatIsRemembered_AndSilentWhileAJobChangesEditors()
    {
        SelectSimulator();
        Cassettes.CurrentSKU = Cassette("VinylBlkOnWht24mm");
        var aggregator = Composition.Get<IEventAggregator>();
        using var log = new EventRecorder()
            .Watch<ConsumableBulkChangeBeginEvent, bool>(_ => "begin")
            .Watch<ConsumableChangeInitiatedEvent, IConsumable>(c => "initiated " + c.LabelID)
            .Watch<ConsumableChangedEvent, IConsumable>(c => "changed " + c.LabelID)
            .Watch<ConsumableBulkChangeEndEvent, bool>(_ => "end");

        Cassettes.CurrentSKU = Cassette("VinylBlkOnWht19mm");
        // Setting the same cassette a second time announces nothing, so only the four entries of
        // the first change appear.
        Cassettes.CurrentSKU = Cassette("VinylBlkOnWht19mm");
        Assert.Equal(new[] { "begin", "initiated VinylBlkOnWht19mm", "changed VinylBlkOnWht19mm", "end" }, log.Entries);
        // The chosen cassette is remembered in the settings by its LabelID.
        Assert.Equal("VinylBlkOnWht19mm", Composition.Get<IApplicationSettings>().GetStringValue(SettingsKeys.INI_CASSETTE_SELECTION));

        aggregator.GetEvent<JobFileLoadingEvent>().Publish(true);
        try
        {
            Cassettes.CurrentSKU = Cassette("PolyBlkOnWht12mm");
        }
        finally
        {
            // JobFileLoadedEvent is published in finally so a failed assignment cannot leave the
            // service in its loading state for later tests.
            aggregator.GetEvent<JobFileLoadedEvent>().Publish(true);
        }
        // While a job loads, the cassette change adds no events to the four already logged.
        Assert.Equal(4, log.Entries.Count);
        // RelatedDZSKU still follows the change made during loading.
        Assert.Equal("PolyBlkOnWht12mm", Cassettes.RelatedDZSKU.LabelID);
    }

    [Fact]
    public void RecentCassettes_PutTheLatestLast_KeepSix_AndAreSavedBySku()
    {
        IGenericPrinter<IConsumable> simulator = SelectSimulator();
        // The list is cleared first because the recent cassettes carry over from earlier tests.
        Cassettes.RecentSKUs.Clear();
        var printed = Composition.Get<IEventAggregator>().GetEvent<LabelPrintedEvent>();
        foreach (string id in new[] { "PolyBlkOnWht6mm", "PolyBlkOnWht9mm", "PolyBlkOnWht12mm", "VinylBlkOnWht19mm",
            "VinylWhtOnGrn19mm", "VinylBlkOnWht24mm", "HeatShrinkCable_12mm", "PolyBlkOnWht9mm" })
        {
            Cassettes.CurrentSKU = Cassette(id);
            printed.Publish(simulator);
        }

        // Of those seven, only the last six are kept, so the oldest, PolyBlkOnWht6mm, is dropped.
        var expected = new[] { "PolyBlkOnWht12mm", "VinylBlkOnWht19mm", "VinylWhtOnGrn19mm", "VinylBlkOnWht24mm", "HeatShrinkCable_12mm", "PolyBlkOnWht9mm" };
        Assert.Equal(expected, Ids(Cassettes.RecentSKUs));
        var saved = Composition.Get<IApplicationSettings>().GetValue<StringCollection>(SettingsKeys.RECENTLY_USED_CASSETTES);
        // The saved collection holds each cassette's SKU, not its LabelID.
        Assert.Equal(expected.Select(id => Cassette(id).SKU), saved.Cast<string>());

        // A label printed while no cassette is chosen leaves the list as it is.
        var aggregator = new EventAggregator();
        // A new service on its own aggregator has no current cassette when the print is announced.
        var noCassette = new ConsumableService(Composition.Get<IDYMOLogging>(), aggregator);
        aggregator.GetEvent<LabelPrintedEvent>().Publish(simulator);
        Assert.Empty(noCassette.RecentSKUs);
    }

    [Fact]
    public void CassettesForALabelType_FollowItsLayoutAndExclusions_ButPreviewOffersEveryOneWithPaper()
    {
        IGenericPrinter<IConsumable> simulator = SelectSimulator();
        var dieCut = new TestLabelType("Die-cut", ELabelLayoutType.DieCut);
        dieCut.ExcludedSKUs.Add("SelfLam21x21mm");
        string[] dieCutCassettes = Ids(simulator.CompatibleConsumables.Cast<IConsumable>().Where(c => c.LabelLayoutType == ELabelLayoutType.DieCut));
        // Without this guard, an empty die-cut list would let the next assertion pass without
        // testing anything.
        Assert.NotEmpty(dieCutCassettes);

        // Standard strategy: die-cut cassettes the simulator takes, minus the one the type
        // excludes.
        Assert.Equal(dieCutCassettes.Where(id => id != "SelfLam21x21mm"), Ids(Cassettes.GetAvailableSKUsForEditor(dieCut, simulator)));
        // With no printer, every cassette is offered whatever the layout or exclusions.
        Assert.Equal(Ids(Cassettes.AllSKUs), Ids(Cassettes.GetAvailableSKUsForEditor(dieCut, null)));

        Cassettes.SetCurrentStrategy(EConsumableStrategyType.Preview);
        try
        {
            // Preview ignores layout and exclusions: every compatible cassette with paper
            // information is offered, SelfLam21x21mm included if it has any.
            Assert.Equal(Ids(simulator.CompatibleConsumables.Cast<IConsumable>().Where(c => c.InternalPaperInfo != null)),
                Ids(Cassettes.GetAvailableSKUsForEditor(dieCut, simulator)));

            // A preview selection is told to the application alone, as no bulk change.
            using var log = new EventRecorder()
                .Watch<ConsumableBulkChangeBeginEvent, bool>(_ => "begin")
                .Watch<AppSelectionCassetteChangedEvent, IConsumable>(c => "selected " + c.LabelID);
            Cassettes.CurrentSKU = Cassette("HeatShrinkCable_12mm");
            // No ConsumableBulkChangeBeginEvent is logged, only the application-level selection
            // event.
            Assert.Equal(new[] { "selected HeatShrinkCable_12mm" }, log.Entries);
        }
        finally
        {
            // Standard is restored even when an assertion fails, since the strategy outlives this
            // test.
            Cassettes.SetCurrentStrategy(EConsumableStrategyType.Standard);
        }
    }
}
