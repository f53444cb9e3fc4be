using DYMO.DLS.Runtime;
using DYMO.Printer.Communication.Base.Enums;
using DYMO.Printer.Communication.Base.Events;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.Printers.PrinterCommunication;
using DYMO.Rhino.Common.Printers.SupportedPrinters;
using DYMO.Rhino.Common.Printing;
using DYMO.Rhino.Common.Settings;
using DYMO.Rhino.Common.Templates;
using DYMO.Rhino.Services;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace DYMO.Tests;

/// <summary>
/// The printer service as composed: its printers with the simulator (the fake-printer setting),
/// the current printer and its device, the cassette checks and the printer versions. Printing
/// itself needs WPF (see the report): the XTL strategy is not composed without it.
/// </summary>
public class PrinterServiceTests
{
    private static IPrinterService Service => Composition.Get<IPrinterService>();

    private static FakePrinterModel Simulator => FakePrinterModel.Instance;

    /// <summary>
    /// The printer simulator, listed while the fake-printer setting is on, made the current
    /// printer.
    /// </summary>
    private static IGenericPrinter<IConsumable> SelectSimulator()
    {
        Composition.Get<IApplicationSettings>().SetBoolValue(SettingsKeys.USE_FAKE_PRINTER, true);
        IGenericPrinter<IConsumable> simulator = Service.GetPrinterByName(PrinterService.SIMULATED_PRINTER_NAME);
        Service.CurrentPrinter = simulator;
        return simulator;
    }

    private static IGenericPrinter<IConsumable> RhinoPlaceholder => Service.GetPrintersByType<Rhino6000Printer>().Single();

    private static IDZConsumable Cassette(string labelId)
    {
        return Composition.Get<ISKUService>().AllSKUs.OfType<IDZConsumable>().Single(sku => sku.LabelID == labelId);
    }

    [Fact]
    public void CurrentPrinter_OpensTheChosenPrintersDeviceAndPublishesTheChange()
    {
        IGenericPrinter<IConsumable> simulator = SelectSimulator();
        var changes = new List<IGenericPrinter<IConsumable>>();
        var events = Composition.Get<IEventAggregator>().GetEvent<PrinterChangedEvent>();
        SubscriptionToken token = events.Subscribe(changes.Add);
        try
        {
            Service.CurrentPrinter = RhinoPlaceholder;
            Service.CurrentPrinter = simulator;
            Service.CurrentPrinter = simulator;
        }
        finally
        {
            events.Unsubscribe(token);
        }

        // The simulator is an installed XTL 300, so no XTL 300 placeholder is listed beside it.
        Assert.IsType<XTL300Printer>(simulator);
        Assert.True(simulator.IsConnected);
        Assert.Equal(new[] { simulator }, Service.GetPrintersByType<IXTLPrinter>());
        Assert.True(RhinoPlaceholder.IsDummy);
        Assert.Equal(new[] { RhinoPlaceholder, simulator }, changes);
        Assert.True(((IPrinterCommunication)simulator).CommunicationLibrary.IsSelectedPrinter);
        Assert.False(((IPrinterCommunication)RhinoPlaceholder).CommunicationLibrary.IsSelectedPrinter);
        Assert.Equal("FakePrinter", Service.GetCachedDeviceID());
        Assert.Equal(300, Service.GetCurrentPrinterResolution().HorizontalDpi);
    }

    [Fact]
    public void FakePrinterSetting_AddsAndRemovesTheSimulatorKeepingAListedCurrentPrinter()
    {
        IGenericPrinter<IConsumable> simulator = SelectSimulator();
        var settings = Composition.Get<IApplicationSettings>();

        settings.SetBoolValue(SettingsKeys.USE_FAKE_PRINTER, false);
        Assert.DoesNotContain(simulator, Service.Printers);
        Assert.Contains(Service.CurrentPrinter, Service.Printers);
        Assert.True(Service.GetPrintersByType<XTL300Printer>().Single().IsDummy);

        settings.SetBoolValue(SettingsKeys.USE_FAKE_PRINTER, true);
        Assert.Same(simulator, Service.GetPrinterByName(PrinterService.SIMULATED_PRINTER_NAME));
    }

    [Fact]
    public void SimulatorStatusAndInterrupts_ReachTheAggregatorThroughTheCurrentPrinter()
    {
        SelectSimulator();
        Simulator.PrintStatus = EPrintStatus.Idle;
        var statuses = new List<EPrintStatus>();
        var interrupts = new List<EPrintInterruptIssue>();
        var aggregator = Composition.Get<IEventAggregator>();
        SubscriptionToken statusToken = aggregator.GetEvent<PrintStatusChangedEvent>().Subscribe(statuses.Add);
        SubscriptionToken interruptToken = aggregator.GetEvent<PrintingInterruptEvent>().Subscribe(args => interrupts.Add(args.PrintIssue));
        int statusesWhileCurrent, interruptsWhileCurrent;
        try
        {
            Simulator.PrintStatus = EPrintStatus.Printing;
            Simulator.PrintInterruptIssue = EPrintInterruptIssue.OutOfLabels;
            Simulator.ThrowCreatePrintInterrupt();
            statusesWhileCurrent = statuses.Count;
            interruptsWhileCurrent = interrupts.Count;

            Service.CurrentPrinter = RhinoPlaceholder;
            Simulator.PrintStatus = EPrintStatus.Finished;
            Simulator.ThrowCreatePrintInterrupt();
        }
        finally
        {
            aggregator.GetEvent<PrintStatusChangedEvent>().Unsubscribe(statusToken);
            aggregator.GetEvent<PrintingInterruptEvent>().Unsubscribe(interruptToken);
        }

        // Other tests leave devices of their own open on the same simulator; each change reaches
        // the aggregator once more through the simulator while it is the current printer.
        Assert.Contains(EPrintStatus.Printing, statuses);
        Assert.Contains(EPrintInterruptIssue.OutOfLabels, interrupts);
        Assert.Equal(statuses.Count - statusesWhileCurrent + 1, statusesWhileCurrent);
        Assert.Equal(interrupts.Count - interruptsWhileCurrent + 1, interruptsWhileCurrent);
    }

    [Fact]
    public void CassetteMismatch_ComparesTheSimulatorsCassetteWithTheJobs()
    {
        var printer = (IPrinterCommunication)SelectSimulator();
        Simulator.CassettePresenceStatus = ECassettePresence.Yes;
        Service.PrintJobCacheQueue.Clear();
        Composition.Get<ISKUService>().RelatedDZSKU = Cassette("VinylBlkOnWht24mm");
        bool MismatchWith(string inserted)
        {
            Simulator.CassetteIdentifier = inserted;
            return Service.CheckCassetteMismatch(printer.CommunicationLibrary.GetPrinterStatus());
        }

        // Without a queued job the label's cassette counts; one the printer does not take is
        // unknown to it, so it never matches.
        Assert.False(MismatchWith("VinylBlkOnWht24mm"));
        Assert.True(MismatchWith("VinylBlkOnWht19mm"));
        Assert.True(MismatchWith("VinylBlkOnWht53_8mm"));

        // A queued job's cassette comes before the label's.
        Service.PrintJobCacheQueue.Enqueue(new PrintJobCache(null, new List<Label>(), new PrintOptions(), null, null, Cassette("VinylBlkOnWht19mm"), false));
        try
        {
            Assert.False(MismatchWith("VinylBlkOnWht19mm"));
        }
        finally
        {
            Service.PrintJobCacheQueue.Clear();
        }

        // No cassette reported, nothing to compare.
        Simulator.CassettePresenceStatus = ECassettePresence.No;
        Assert.False(MismatchWith("VinylBlkOnWht24mm"));
        Simulator.CassettePresenceStatus = ECassettePresence.Yes;
    }

    [Fact]
    public void CassetteCompatibility_PicksAPrinterThatTakesTheCassetteAndNeverOneThatDoesNot()
    {
        IGenericPrinter<IConsumable> simulator = SelectSimulator();

        Assert.Same(simulator, Service.FirstConnectedCompatiblePrinter("VinylBlkOnWht24mm"));
        Assert.Null(Service.FirstConnectedCompatiblePrinter("VinylBlkOnWht24mm", EConsumableType.Tape));
        Assert.Null(Service.FirstConnectedCompatiblePrinter("RhinoNylonBlkOnWht24mm"));

        // The Rhino tape goes to the Rhino printer, connected or not; the vinyl comes back to the
        // simulator, the connected printer that takes it.
        Service.SetPrinterForCassette(Cassette("RhinoNylonBlkOnWht24mm"));
        Assert.Same(RhinoPlaceholder, Service.CurrentPrinter);
        Service.SetPrinterForCassette(Cassette("VinylBlkOnWht24mm"));
        Assert.Same(simulator, Service.CurrentPrinter);

        var template = new LabelTemplate();
        template.SetProperty("SupportedContinuousWidths", "Width41mm,Width54mm");
        Assert.False(Service.IsTemplateCompatible(template));
        template.SetProperty("SupportedDieCutCassettes", "SelfLam21x40mm");
        Assert.True(Service.IsTemplateCompatible(template));
    }

    [Fact]
    public void IncompatibleCassette_LeavesTheCurrentPrinterWhenNoPrinterTakesIt()
    {
        IGenericPrinter<IConsumable> simulator = SelectSimulator();

        // The 53.8 mm tape is an XTL 500 cassette, and no printer class serves the XTL 500.
        Service.SetPrinterForCassette(Cassette("VinylBlkOnWht53_8mm"));

        Assert.Same(simulator, Service.CurrentPrinter);
        Assert.Null(Service.FirstConnectedCompatiblePrinter("VinylBlkOnWht53_8mm"));
    }

    [Fact]
    public void PrinterVersions_AreReadFromTheOpenDeviceOnly()
    {
        IGenericPrinter<IConsumable> simulator = SelectSimulator();

        Assert.Equal(new Version(1, 0), Service.GetPrinterVersion(simulator, true));
        Assert.Equal(2, Service.GetDeviceVersion(simulator));
        Assert.Null(Service.GetPrinterVersion(RhinoPlaceholder));
        Assert.Equal(0, Service.GetDeviceVersion(RhinoPlaceholder));
    }
}
