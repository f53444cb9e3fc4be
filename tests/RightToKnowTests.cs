using System.ComponentModel.Composition;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.RightToKnow;
using DYMO.Rhino.RightToKnow.Templates;
using Xunit;

namespace DYMO.Tests;

/// <summary>
/// The Right to Know plug-in. Its label type loads its icon in its constructor, its editor
/// state, model and view-model work on WPF values, its template adapter is a WPF collection view,
/// and its templates (like the template service applying them) read the engine's label objects,
/// which hold WPF values; the template creator (RTKTemplateCreatorWindow) is a WPF window. None of
/// them runs here: these tests cover the exports MEF finds the plug-in by, and how the template
/// creator window lists each die-cut stock.
/// </summary>
public class RightToKnowTests
{
    [Fact]
    public void Plugin_ExportsItsLabelTypeAndItsEditorUnderTheNameTheLabelTypeGives()
    {
        var exports = PatchPanelTests.Exports(typeof(RightToKnowEditorState).Assembly);

        Assert.Equal(new[] { "DYMO.Rhino.RightToKnow.RightToKnowLabelType" }, exports[AttributedModelServices.GetContractName(typeof(ILabelType))]);
        // RightToKnowLabelType sets Editor = "RightToKnowEditor".
        Assert.Equal(new[] { "DYMO.Rhino.RightToKnow.ViewModels.RightToKnowEditorViewModel" }, exports["RightToKnowEditor"]);
    }

    [Fact]
    public void Creator_ListsEachStockUnderItsSignalWord_AndAnyOtherStockAsNotice()
    {
        Assert.Equal("Caution (Yellow)", new DieCutWrapper(new DZConsumable { SKU = "1868714" }).ToString());
        Assert.Equal("Warning (Orange)", new DieCutWrapper(new DZConsumable { SKU = "1868713" }).ToString());
        Assert.Equal("Danger (Red)", new DieCutWrapper(new DZConsumable { SKU = "1868716" }).ToString());

        // The catalogue's right-to-know stock carries its paper id as SKU.
        var catalogueStock = (IDZConsumable)Composition.Get<ISKUService>().AllSKUs.First(s => s.LabelID == "RTKCaution");
        Assert.Equal("Notice (Blue)", new DieCutWrapper(catalogueStock).ToString());
    }
}
