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
    [Fact]
    public void Plugin_ExportsItsLabelTypeAndTheEditorTheStateNames()
    {
        // Jobs and the label type name the editor "RhinQuickLabelEditor", spelt so; the host starts it as an ILabelEditor.
        var state = new RhinoQuickLabelEditorState();
        Assert.Equal("RhinQuickLabelEditor", state.EditorName);
        PluginParts.AssertExports(PluginParts.Catalog(typeof(RhinoQuickLabelType).Assembly), typeof(RhinoQuickLabelType), state.EditorName, typeof(RhinoQuickLabelEditorViewModel), ELabelLayoutType.QUICK);

        // The label type's display name comes from the plug-in's resources.
        Assert.Equal("QuickLabel", RhinoQuickLabelLoc.LabelType);
    }
}
