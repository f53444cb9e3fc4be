using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.ComponentModel.Composition.ReflectionModel;
using System.Data;
using System.Reflection;
using DYMO.Common;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.Misc;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace DYMO.Tests;

/// <summary>
/// A label type of the tests, on the layout given, with optional rules for imported tables and
/// tables of job files.
/// </summary>
internal sealed class TestLabelType : BaseLabelType<EditorState>
{
    public TestLabelType(string name, ELabelLayoutType layout = ELabelLayoutType.Continuous, bool supportsAutomapping = false)
    {
        DisplayName = name;
        MetadataName = name;
        Editor = name + "Editor";
        LabelLayout = layout;
        SupportsAutomapping = supportsAutomapping;
    }

    public Func<DataTable, DataValidationResult> TableRule { get; set; }

    public Func<DataTable, DataValidationResult> JobTableRule { get; set; }

    public override DataValidationResult ValidateDataTable(DataTable dataTable, EditorState editorState)
    {
        return TableRule?.Invoke(dataTable) ?? DataValidationResult.Default;
    }

    public override DataValidationResult ValidateJobDataTable(DataTable table, EditorState editorState)
    {
        return JobTableRule?.Invoke(table) ?? DataValidationResult.Default;
    }

    /// <summary>
    /// Makes this the current label type, with a clean job so that nobody is asked to save.
    /// </summary>
    public void MakeCurrent()
    {
        Composition.Get<IJobFileService>().DirtyFlag = false;
        Composition.Get<ILabelTypeService>().CurrentLabelType = this;
    }
}

/// <summary>
/// Names the events watched, in the order they are published while it is alive.
/// </summary>
internal sealed class EventRecorder : IDisposable
{
    private readonly List<Action> _unsubscribe = new();

    public List<string> Entries { get; } = new();

    public EventRecorder Watch<TEvent, T>(Func<T, string> name) where TEvent : CompositePresentationEvent<T>, new()
    {
        var e = Composition.Get<IEventAggregator>().GetEvent<TEvent>();
        SubscriptionToken token = e.Subscribe(payload => Entries.Add(name(payload)));
        _unsubscribe.Add(() => e.Unsubscribe(token));
        return this;
    }

    public void Dispose() => _unsubscribe.ForEach(u => u());
}

/// <summary>
/// A plug-in's parts as the service locator catalogues them: the types that load (closures over
/// engine objects do not, here).
/// </summary>
internal static class PluginParts
{
    public static TypeCatalog Catalog(Assembly plugin)
    {
        try
        {
            return new TypeCatalog(plugin.GetTypes());
        }
        catch (ReflectionTypeLoadException ex)
        {
            return new TypeCatalog(ex.Types.Where(type => type != null));
        }
    }

    public static Type PartType(ComposablePartDefinition part) => ReflectionModelServices.GetPartType(part).Value;

    /// <summary>
    /// The plug-in exports exactly its label type, and under the editor name its editor, on the
    /// layout given, for the host to start as an ILabelEditor.
    /// </summary>
    public static void AssertExports(TypeCatalog catalog, Type labelType, string editorName, Type editorType, ELabelLayoutType layout)
    {
        string labelTypeContract = AttributedModelServices.GetContractName(typeof(ILabelType));
        var labelTypePart = Assert.Single(catalog.Parts, p => p.ExportDefinitions.Any(e => e.ContractName == labelTypeContract));
        Assert.Equal(labelType, PartType(labelTypePart));

        var editor = Assert.Single(catalog.Parts.AsEnumerable().SelectMany(p => p.ExportDefinitions.Select(e => (Part: p, Export: e))),
            x => x.Export.ContractName == editorName);
        Assert.Equal(editorType, PartType(editor.Part));
        Assert.True(typeof(ILabelEditor).IsAssignableFrom(editorType));
        Assert.Equal(layout, editor.Export.Metadata["LabelLayout"]);
    }
}
