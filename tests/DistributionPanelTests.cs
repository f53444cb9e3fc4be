/*
 * Reads the distribution panel plug-in's MEF exports and checks its editor state without any WPF
 * part. The state holds a connector count and a centre-to-centre distance, and the group length
 * follows as their product (24 × 877 twips gives 21048 by default). Setting the group length
 * instead changes the distance. The tests round-trip the state through job XML, follow the change
 * notifications, check the one-sixty-fourth-inch tolerance on the length, and check that a clone
 * keeps its own distance.
 */
using System.ComponentModel.Composition;
using DYMO.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.DistributionPanel;
using Xunit;

namespace DYMO.Tests;

/// <summary>
/// The distribution panel plug-in. Its label type loads its icon in its constructor and its
/// factory, model and view-model work on WPF values, so none of them runs here: these tests cover
/// the exports MEF finds the plug-in by and the editor state the factory lays the connectors out
/// from.
/// </summary>
public class DistributionPanelTests
{
    [Fact]
    public void Plugin_ExportsItsLabelTypeAndItsEditorUnderTheNameItsJobsCarry()
    {
        var exports = PatchPanelTests.Exports(typeof(DistPanelEditorState).Assembly);
        // The name is read from a fresh state, so the test checks that the exported editor name
        // matches the one a saved job carries.
        string editorName = new DistPanelEditorState().EditorName;

        Assert.Equal(new[] { "DYMO.Rhino.DistributionPanel.DistPanelLabelType" }, exports[AttributedModelServices.GetContractName(typeof(ILabelType))]);
        Assert.Equal(new[] { "DYMO.Rhino.DistributionPanel.ViewModels.DistPanelEditorViewModel" }, exports[editorName]);
        Assert.Equal("DistributionPanelEditor", editorName);
    }

    [Fact]
    public void JobState_ComesBackFromTheJobFileWithItsConnectorsAndSpacing()
    {
        var state = new DistPanelEditorState { NumberOfConnectors = 12 };
        state.SetCenterToCenterDistance(10, MeasureUnits.Millimeters);

        string xml = XMLSerializationHelpers.SerializeToString<EditorState>(state);
        var loaded = new DistPanelEditorState(XMLSerializationHelpers.DeserializeFromString<EditorState>(xml));

        Assert.Equal(12, loaded.NumberOfConnectors);
        Assert.Equal(10, loaded.GetCenterToCenterDistance(MeasureUnits.Millimeters), 6);
        // The state was given 12 connectors of 10 mm each, so the group length comes back as 120
        // mm in twips.
        Assert.Equal(LengthConverters.ToTWIPS(120, MeasureUnits.Millimeters), loaded.GroupDistance, 6);
    }

    [Fact]
    public void ConnectorCount_ChangesTheLengthAndKeepsTheWidthOfEachConnector()
    {
        var state = new DistPanelEditorState();
        // The distance is in twips, the same unit GroupDistance is compared in.
        Assert.Equal((24, 877.0), (state.NumberOfConnectors, state.CenterToCenterDistance));

        state.NumberOfConnectors = 12;
        Assert.Equal(877 * 12, state.GroupDistance, 6);
        Assert.Equal(877, state.CenterToCenterDistance, 6);

        state.CenterToCenterDistance = 1000;
        state.NumberOfConnectors = 30;
        Assert.Equal(30000, state.GroupDistance, 6);
        // The limits are in DIPs: the per-connector limit in twips, converted, times 30
        // connectors.
        Assert.Equal(LengthConverters.TwipsToDips(DistPanelEditorState.MIN_C2C_DISTANCE) * 30, state.MinGroupSize, 6);
        Assert.Equal(LengthConverters.TwipsToDips(DistPanelEditorState.MAX_C2C_DISTANCE) * 30, state.MaxGroupSize, 6);
    }

    [Fact]
    public void Changes_AreRelayedToTheSpacingAndTheConnectorLimits()
    {
        var state = new DistPanelEditorState();
        var changes = new List<string>();
        state.PropertyChanged += (_, e) => changes.Add(e.PropertyName);

        state.GroupDistance = 30000;
        // Order() sorts the names, so the test checks which properties change but not the order
        // they are raised in.
        Assert.Equal(new[] { "CenterToCenterDistance", "GroupDistance", "ImagePath" }, changes.Order());

        changes.Clear();
        state.NumberOfConnectors = 10;
        Assert.Equal(new[] { "CenterToCenterDistance", "GroupDistance", "ImagePath", "MaxGroupSize", "MinGroupSize", "NumberOfConnectors" }, changes.Order());
        // A group of 30000 over the default 24 connectors sets the distance to 1250. Ten
        // connectors at 1250 then give 12500.
        Assert.Equal(12500, state.GroupDistance, 6);
    }

    [Fact]
    public void Length_WithinASixtyFourthOfAnInchIsNoChange()
    {
        var state = new DistPanelEditorState();
        var changes = new List<string>();
        state.PropertyChanged += (_, e) => changes.Add(e.PropertyName);

        // One sixty-fourth of an inch is 1440 / 64 = 22.5 twips, so 22 twips is ignored and 23 is
        // applied.
        state.GroupDistance = 21048 + 22;
        Assert.Empty(changes);
        Assert.Equal(21048, state.GroupDistance);

        state.GroupDistance = 21048 + 23;
        Assert.Equal(21071, state.GroupDistance);
    }

    [Fact]
    public void Clone_IsIndependentAndKeepsItsConnectorWidthOnItsOwn()
    {
        var state = new DistPanelEditorState { NumberOfConnectors = 12 };
        var clone = (DistPanelEditorState)state.Clone();

        // If the clone shared its distance with the original, the original's length would have
        // changed too; its own 12 × 877 shows it did not.
        clone.CenterToCenterDistance = 1000;
        clone.NumberOfConnectors = 6;

        Assert.Equal((12, 877 * 12.0), (state.NumberOfConnectors, state.GroupDistance));
        Assert.Equal(6000, clone.GroupDistance, 6);
    }
}
