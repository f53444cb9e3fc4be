using DYMO.Common;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.QuickLabel;
using DYMO.Rhino.QuickLabel.Resources.LocalizationResources;
using DYMO.Rhino.QuickLabel.ViewModels;
using Xunit;

namespace DYMO.Tests;

/// <summary>
/// The quick label. Its label type (icon), view-model (WPF commands) and the label its factory
/// builds (text objects of the engine hold WPF colours and fonts; the auto-length rule lays them
/// out) need WPF, so this covers how the plug-in is found.
/// </summary>
public class QuickLabelTests
{
    [Fact]
    public void Plugin_ExportsItsLabelTypeAndTheEditorTheStateNames()
    {
        // Jobs and the label type name the editor "QuickLabelEditor"; the host starts it as an ILabelEditor.
        var state = new QuickLabelEditorState();
        Assert.Equal("QuickLabelEditor", state.EditorName);
        PluginParts.AssertExports(PluginParts.Catalog(typeof(QuickLabelType).Assembly), typeof(QuickLabelType), state.EditorName, typeof(QuickLabelEditorViewModel), ELabelLayoutType.AutoLayoutWithAutoLength);

        // The label type's display name comes from the plug-in's resources.
        Assert.Equal("QuickLabel", QuickLabelLoc.LabelType);
    }
}
