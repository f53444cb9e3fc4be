using System.ComponentModel.Composition;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.MaterialsManagement;
using Xunit;

namespace DYMO.Tests;

/// <summary>
/// The Materials Management plug-in. Its label type loads its icon in its constructor, its
/// editor state, model and view-model work on WPF values, its template adapter is a WPF collection
/// view, and its templates (like the template service applying them) read the engine's label
/// objects, which hold WPF values; the template creator (MaterialsManagementCreatorWindow) is a WPF
/// window. None of them runs here: these tests cover the exports MEF finds the plug-in by.
/// </summary>
public class MaterialsManagementTests
{
    [Fact]
    public void Plugin_ExportsItsLabelTypeAndItsEditorUnderTheNameTheLabelTypeGives()
    {
        var exports = PatchPanelTests.Exports(typeof(MaterialsManagementEditorState).Assembly);

        Assert.Equal(new[] { "DYMO.Rhino.MaterialsManagement.MaterialsManagementLabelType" }, exports[AttributedModelServices.GetContractName(typeof(ILabelType))]);
        // MaterialsManagementLabelType sets Editor = "MaterialsManagementEditor".
        Assert.Equal(new[] { "DYMO.Rhino.MaterialsManagement.ViewModels.MaterialsManagementEditorViewModel" }, exports["MaterialsManagementEditor"]);
    }
}
