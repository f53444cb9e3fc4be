using System.ComponentModel.Composition;
using DYMO.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.VerticalBreaker;
using DYMO.WPFCommon.Controls;
using Xunit;

namespace DYMO.Tests;

/// <summary>
/// The vertical breaker plug-in. Its label type loads its icon in its constructor and its
/// factory, model and view-model work on WPF values (the view-model also needs the main window's
/// "mainGrid" and "poleEditorCanvas"), so none of them runs here: these tests cover the exports
/// MEF finds the plug-in by and the breakers and poles of the editor state the factory lays the
/// label out from.
/// </summary>
public class VerticalBreakerTests
{
    private static double[] Poles(VerticalBreakerEditorState state) => state.BreakerList.Select(b => b.NumberOfPoles).ToArray();

    [Fact]
    public void Plugin_ExportsItsLabelTypeAndItsEditorUnderTheNameItsJobsCarry()
    {
        var exports = PatchPanelTests.Exports(typeof(VerticalBreakerEditorState).Assembly);
        string editorName = new VerticalBreakerEditorState().EditorName;

        Assert.Equal(new[] { "DYMO.Rhino.VerticalBreaker.VerticalBreakerLabelType" }, exports[AttributedModelServices.GetContractName(typeof(ILabelType))]);
        Assert.Equal(new[] { "DYMO.Rhino.VerticalBreaker.ViewModels.VerticalBreakerEditorViewModel" }, exports[editorName]);
        Assert.Equal("VerticalBreakerEditor", editorName);
    }

    [Fact]
    public void JobState_ComesBackFromTheJobFileWithItsBreakersAndTheirPoles()
    {
        var state = new VerticalBreakerEditorState();
        state.BreakerList.RemoveAt(4);
        state.BreakerList[1].NumberOfPoles = 3;
        state.BreakerList[2].NumberOfPoles = 2;
        state.BreakerLength = LengthConverters.ToTWIPS(0.5, MeasureUnits.Inch);

        string xml = XMLSerializationHelpers.SerializeToString<EditorState>(state);
        // The label type converts the job's plain state into a new state of its own.
        var loaded = new VerticalBreakerEditorState();
        XMLSerializationHelpers.DeserializeFromString<EditorState>(xml).CopyPropertiesToOther(loaded);

        Assert.Equal(new[] { 1.0, 3, 2, 1 }, Poles(loaded));
        Assert.Equal(new[] { 1, 2, 3, 4 }, loaded.BreakerList.Select(b => b.BreakerNumber));
        Assert.Equal(720, loaded.BreakerLength, 6);
    }

    [Fact]
    public void Breakers_StartAsFiveSinglePoles_AndEachEditOfTheListIsStored()
    {
        var state = new VerticalBreakerEditorState();
        Assert.Equal(new[] { 1.0, 1, 1, 1, 1 }, Poles(state));
        Assert.Equal(1440, state.BreakerLength);

        var changes = new List<string>();
        state.PropertyChanged += (_, e) => changes.Add(e.PropertyName);
        state.BreakerList[1].NumberOfPoles = 3;
        state.BreakerList.Insert(0, new BreakerDescriptor { NumberOfPoles = 2 });
        state.BreakerList.RemoveAt(5);

        Assert.Equal("2|1|3|1|1", state.BreakerListString);
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, state.BreakerList.Select(b => b.BreakerNumber));
        Assert.Equal(8, state.CreateTemporaryBreakerList().Sum(b => b.NumberOfPoles));
        Assert.Equal(3, changes.Count(name => name == BaseBreakerEditorState.BREAKER_LIST_STRING));
    }

    [Fact]
    public void Clone_HasItsOwnBreakers()
    {
        var state = new VerticalBreakerEditorState();
        state.BreakerList[0].NumberOfPoles = 2;
        var clone = (VerticalBreakerEditorState)state.Clone();

        clone.BreakerList[0].NumberOfPoles = 3;
        clone.BreakerList.RemoveAt(1);

        Assert.Equal(new[] { 2.0, 1, 1, 1, 1 }, Poles(state));
        Assert.Equal(new[] { 3.0, 1, 1, 1 }, Poles(clone));
        Assert.Equal("3|1|1|1", clone.BreakerListString);
    }
}
