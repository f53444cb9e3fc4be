using System.ComponentModel.Composition;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.CableWrap;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.Printers.SupportedPrinters;
using Xunit;

namespace DYMO.Tests;

/// <summary>
/// The cable wrap plug-in. Its label type loads its icon in its constructor, and its factory
/// (which works out how many times the text repeats round the cable), model and view-model work on
/// WPF values, so none of them runs here: these tests cover the exports MEF finds the plug-in by
/// and the editor state's cable and text-repeat rules, which read the composed printer service.
/// </summary>
public class CableWrapTests
{
    /// <summary>
    /// A new state; the state finds the printer service through the composition.
    /// </summary>
    private static CableWrapEditorState NewState()
    {
        _ = Composition.Services;
        return new CableWrapEditorState();
    }

    [Fact]
    public void Plugin_ExportsItsLabelTypeAndItsEditorUnderTheNameItsJobsCarry()
    {
        var exports = PatchPanelTests.Exports(typeof(CableWrapEditorState).Assembly);
        string editorName = NewState().EditorName;

        Assert.Equal(new[] { "DYMO.Rhino.CableWrap.CableWrapLabelType" }, exports[AttributedModelServices.GetContractName(typeof(ILabelType))]);
        Assert.Equal(new[] { "DYMO.Rhino.CableWrap.ViewModels.CableWrapEditorViewModel" }, exports[editorName]);
        Assert.Equal("CableWrapEditor", editorName);
    }

    [Fact]
    public void JobState_ComesBackFromTheJobFileWithItsCableAndRepeats()
    {
        var state = NewState();
        state.CableType = ECableSize.Custom;
        state.SetCableDiameter(0.75, MeasureUnits.Inch);
        state.IsTextRepeatsAutoValue = false;
        state.TextRepeats = 3;

        string xml = XMLSerializationHelpers.SerializeToString<EditorState>(state);
        var loaded = new CableWrapEditorState(XMLSerializationHelpers.DeserializeFromString<EditorState>(xml));

        Assert.Equal((ECableSize.Custom, false, 3), (loaded.CableType, loaded.IsTextRepeatsAutoValue, loaded.TextRepeats));
        Assert.Equal(0.75, loaded.GetCableDiameter(MeasureUnits.Inch), 6);
    }

    [Fact]
    public void TextRepeats_AreLimitedByWhetherThePrinterLocksTheWrap()
    {
        var printers = Composition.Get<IPrinterService>();
        var state = NewState();

        printers.CurrentPrinter = printers.GetPrintersByType<Rhino6000Printer>().Single();
        Assert.Equal((1, 4, 2, 20), (state.MinTextRepeatNumber, state.MaxTextRepeatNumber, state.MinTextAutoRepeatNumber, state.MaxTextAutoRepeatNumber));

        printers.CurrentPrinter = printers.Printers.OfType<IPrinterCommunication>().First(printer => !printer.IsRequiredToLock) as IGenericPrinter<IConsumable>;
        Assert.Equal((1, 20, 4, 20), (state.MinTextRepeatNumber, state.MaxTextRepeatNumber, state.MinTextAutoRepeatNumber, state.MaxTextAutoRepeatNumber));
    }

    [Fact]
    public void TextRepeats_AboveTwentyAreRefused()
    {
        var state = NewState();
        var changes = new List<string>();
        state.PropertyChanged += (_, e) => changes.Add(e.PropertyName);

        state.TextRepeats = 21;
        Assert.Equal(1, state.TextRepeats);
        state.TextRepeats = 20;
        Assert.Equal(20, state.TextRepeats);
        Assert.Equal(new[] { "TextRepeats" }, changes);
    }

    [Fact]
    public void Diameter_WithinOneTwipIsNoChange_UnlessTheComparisonIsSkipped()
    {
        var state = NewState();
        Assert.Equal(ECableSize.ECable_G, state.CableType);
        Assert.Equal(LengthConverters.ToTWIPS(18, MeasureUnits.Points), state.CableDiameter, 6);

        var changes = new List<string>();
        state.PropertyChanged += (_, e) => changes.Add(e.PropertyName);
        double diameter = state.CableDiameter;
        state.CableDiameter = diameter + 0.5;
        Assert.Empty(changes);

        state.skipComparison = true;
        state.CableDiameter = diameter + 0.5;
        Assert.Equal(new[] { "CableDiameter" }, changes);
        Assert.Equal(diameter + 0.5, state.CableDiameter);

        // The flag is not a property of the state, so a copy starts without it.
        Assert.False(((CableWrapEditorState)state.Clone()).skipComparison);
    }
}
