using System.ComponentModel.Composition;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.AssetTracking;
using Xunit;

namespace DYMO.Tests;

/// <summary>
/// The Asset Tracking plug-in. Its label type loads its icon in its constructor, its editor
/// state, model and view-model work on WPF values, its template adapter is a WPF collection view,
/// and its templates (like the template service applying them) read the engine's label objects,
/// which hold WPF values; the template creator (AssetTemplateCreatorWindow) is a WPF window. None
/// of them runs here: these tests cover the exports MEF finds the plug-in by.
/// </summary>
public class AssetTrackingTests
{
    [Fact]
    public void Plugin_ExportsItsLabelTypeAndItsEditorUnderTheNameTheLabelTypeGives()
    {
        var exports = PatchPanelTests.Exports(typeof(AssetTrackingEditorState).Assembly);

        Assert.Equal(new[] { "DYMO.Rhino.AssetTracking.AssetTrackingLabelType" }, exports[AttributedModelServices.GetContractName(typeof(ILabelType))]);
        // AssetTrackingLabelType sets Editor = "AssetTrackingEditor".
        Assert.Equal(new[] { "DYMO.Rhino.AssetTracking.ViewModels.AssetTrackingEditorViewModel" }, exports["AssetTrackingEditor"]);
    }
}
