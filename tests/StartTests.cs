using System.ComponentModel.Composition;
using System.IO;
using System.Reflection;
using DYMO.Common;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.MetadataHelpers;
using DYMOID;
using Xunit;

namespace DYMO.Tests;

/// <summary>
/// The program's start: what it composes, and the change of editor when a label type is picked on
/// the home page.
/// </summary>
public class StartTests
{
    [Fact]
    public void Start_ComposesEveryPluginThatExportsALabelType()
    {
        string labelType = AttributedModelServices.GetContractName(typeof(ILabelType));
        var plugins = Directory.GetFiles(AppContext.BaseDirectory, "DYMO.Rhino.*.dll")
            .Select(file => Assembly.LoadFrom(file))
            .Where(assembly => PatchPanelTests.Exports(assembly).Contains(labelType))
            .Select(assembly => assembly.GetName().Name);

        Assert.Equal(16, plugins.Count());
        Assert.Empty(plugins.Except(Bootstrapper.Assemblies));
        Assert.All(Bootstrapper.Assemblies, name => Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, name + ".dll")), name));
    }

    [Fact]
    public void EditorChange_AnnouncesTheChangeAndSwapsTheEditorsInOrder_OnlyWhenTheTypeChanges()
    {
        Composition.Services.AddAssemblyToLocator(typeof(StartTests).Assembly);
        var host = new EditorHost(Composition.Services);
        var first = new TestLabelType("StartFirst");
        var second = new TestLabelType("StartSecond");
        Composition.Get<IJobFileService>().DirtyFlag = false;

        using var events = new EventRecorder()
            .Watch<LabelTypeChangedEvent, ILabelType>(type => "type " + type.MetadataName)
            .Watch<LabelEditorChangeInitiatedEvent, string>(editor => "changing " + editor)
            .Watch<LabelEditorChangedEvent, string>(editor => "changed " + editor)
            .Watch<HomePageToggledEvent, bool>(open => "home toggled " + open)
            .Watch<HomePageClosedEvent, bool>(open => "home closed " + open);
        StartTestEditor.Log.Clear();

        host.ChangeEditor(first);
        var firstEditor = host.CurrentEditor;
        // The new label is unsaved work; here the user keeps none of it when asked.
        Assert.True(Composition.Get<IJobFileService>().DirtyFlag);
        Composition.Get<IJobFileService>().DirtyFlag = false;
        host.ChangeEditor(second);
        var secondEditor = host.CurrentEditor;
        // A change that leaves the type as it was (here the same type, as when the save prompt is
        // cancelled) keeps the editor.
        Composition.Get<IJobFileService>().DirtyFlag = false;
        host.ChangeEditor(second);

        Assert.Same(second, Composition.Get<ILabelTypeService>().CurrentLabelType);
        Assert.IsType<StartSecondEditor>(secondEditor);
        Assert.Same(secondEditor, host.CurrentEditor);
        Assert.NotSame(firstEditor, host.CurrentEditor);
        Assert.Equal(new[] { "initialized 1", "disposed 1", "initialized 2" }, StartTestEditor.Log);
        Assert.Equal(new[]
        {
            "type StartFirst", "changing StartFirstEditor", "changed StartFirstEditor", "home toggled False", "home closed False",
            "type StartSecond", "changing StartSecondEditor", "changed StartSecondEditor", "home toggled False", "home closed False",
            "type StartSecond",
        }, events.Entries);
    }
}

/// <summary>
/// Editors exported under the test label types' editor names, as a plug-in exports its editor.
/// </summary>
public abstract class StartTestEditor : ILabelEditor
{
    private static int _count;
    private readonly int _number = ++_count;

    public static List<string> Log { get; } = new();

    public event EventHandler<EventArgs> Disposing;

    public void Initialize() => Log.Add("initialized " + _number);

    public void Dispose()
    {
        Log.Add("disposed " + _number);
        Disposing?.Invoke(this, EventArgs.Empty);
    }
}

[LabelEditorExport("StartFirstEditor", ELabelLayoutType.Continuous)]
public class StartFirstEditor : StartTestEditor
{
}

[LabelEditorExport("StartSecondEditor", ELabelLayoutType.Continuous)]
public class StartSecondEditor : StartTestEditor
{
}
