using System.ComponentModel.Composition;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.ArcFlash;
using DYMO.Rhino.ArcFlash.Templates;
using Xunit;

namespace DYMO.Tests;

/// <summary>
/// The Arc Flash plug-in. Its label type loads its icon in its constructor, its editor state,
/// model and view-model work on WPF values, its template adapter is a WPF collection view, and its
/// templates (like the template service applying them) read the engine's label objects, which hold
/// WPF values; the template creator (ArcFlashTemplateCreatorWindow) is a WPF window. None of them
/// runs here: these tests cover the exports MEF finds the plug-in by, and how the template creator
/// window lists each die-cut stock.
/// </summary>
public class ArcFlashTests
{
    [Fact]
    public void Plugin_ExportsItsLabelTypeAndItsEditorUnderTheNameTheLabelTypeGives()
    {
        var exports = PatchPanelTests.Exports(typeof(ArcFlashEditorState).Assembly);

        Assert.Equal(new[] { "DYMO.Rhino.ArcFlash.ArcFlashLabelType" }, exports[AttributedModelServices.GetContractName(typeof(ILabelType))]);
        // ArcFlashLabelType sets Editor = "ArcFlashEditor".
        Assert.Equal(new[] { "DYMO.Rhino.ArcFlash.ViewModels.ArcFlashEditorViewModel" }, exports["ArcFlashEditor"]);
    }

    [Fact]
    public void Creator_ListsEachStockUnderItsSignalWord_AndAnyOtherStockAsNotice()
    {
        Assert.Equal("Caution (Yellow)", new DieCutWrapper(new DZConsumable { SKU = "1868714" }).ToString());
        Assert.Equal("Warning (Orange)", new DieCutWrapper(new DZConsumable { SKU = "1868713" }).ToString());
        Assert.Equal("Danger (Red)", new DieCutWrapper(new DZConsumable { SKU = "1868716" }).ToString());
        Assert.Equal("Notice (Blue)", new DieCutWrapper(new DZConsumable { SKU = "RTKNotice" }).ToString());
    }
}
