using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.ComponentModel.Composition.ReflectionModel;
using System.Reflection;
using DYMO.Common;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.RhinoQuickLabel;
using DYMO.Rhino.RhinoQuickLabel.Resources.LocalizationResources;
using DYMO.Rhino.RhinoQuickLabel.ViewModels;
using Xunit;

namespace DYMO.Tests;

/// <summary>
/// The printer-specific quick label. Its label type (icon), view-model (WPF commands), the label
/// its factory builds (text objects of the engine hold WPF colours and fonts) and the state's
/// formatting model (a WPF font) need WPF, so this covers how the plug-in is found.
/// </summary>
public class RhinoQuickLabelTests
{
    private static Type PartType(ComposablePartDefinition part) => ReflectionModelServices.GetPartType(part).Value;

    /// <summary>
    /// The plug-in's parts as the service locator catalogues them: the types that load (here the
    /// closures over engine objects do not).
    /// </summary>
    private static TypeCatalog PluginCatalog()
    {
        try
        {
            return new TypeCatalog(typeof(RhinoQuickLabelType).Assembly.GetTypes());
        }
        catch (ReflectionTypeLoadException ex)
        {
            return new TypeCatalog(ex.Types.Where(type => type != null));
        }
    }

    [Fact]
    public void Plugin_ExportsItsLabelTypeAndTheEditorTheStateNames()
    {
        var catalog = PluginCatalog();
        string labelTypeContract = AttributedModelServices.GetContractName(typeof(ILabelType));
        var labelType = Assert.Single(catalog.Parts, p => p.ExportDefinitions.Any(e => e.ContractName == labelTypeContract));
        Assert.Equal(typeof(RhinoQuickLabelType), PartType(labelType));

        // Jobs and the label type name the editor "RhinQuickLabelEditor", spelt so; the host starts it as an ILabelEditor.
        var state = new RhinoQuickLabelEditorState();
        Assert.Equal("RhinQuickLabelEditor", state.EditorName);
        var editor = Assert.Single(catalog.Parts.AsEnumerable().SelectMany(p => p.ExportDefinitions.Select(e => (Part: p, Export: e))),
            x => x.Export.ContractName == state.EditorName);
        Assert.Equal(typeof(RhinoQuickLabelEditorViewModel), PartType(editor.Part));
        Assert.True(typeof(ILabelEditor).IsAssignableFrom(PartType(editor.Part)));
        Assert.Equal(ELabelLayoutType.QUICK, editor.Export.Metadata["LabelLayout"]);

        // The label type's display name comes from the plug-in's resources.
        Assert.Equal("QuickLabel", RhinoQuickLabelLoc.LabelType);
    }
}
