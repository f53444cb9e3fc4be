using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Services.UndoService;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace DYMO.Tests;

/// <summary>
/// The undo service as MEF composes it: which changes become undo steps and when the history
/// starts again. UnDo and ReDo themselves show a wait cursor, which needs WPF, so they are not
/// run here.
/// </summary>
public class UndoServiceTests
{
    private static IUndoService Undo => Composition.Get<IUndoService>();

    private static UndoMementoStack History => ((UnDoService)Undo)._stack;

    /// <summary>
    /// The current editor state, one of the plain label type's, as the start of a new history.
    /// </summary>
    private static EditorState NewHistory()
    {
        LabelServiceTests.UsePlainLabelType();
        var states = Composition.Get<IEditorStateService>();
        var state = new EditorState("PlainEditor");
        state.SetValue("FontSize", 10.0);
        states.CurrentEditorState = state;
        Undo.SetBase();
        return states.CurrentEditorState;
    }

    [Fact]
    public void EditorStateChange_IsOneUndoStep_AndNoneIsTakenWhileUndoIsOff()
    {
        EditorState state = NewHistory();
        Assert.False(Undo.UnDoAvailable);

        state.SetValue("FontSize", 12.0);
        state.SetValue("FontSize", 12.0);
        Assert.True(Undo.UnDoAvailable);
        Assert.Equal(2, History.Count);
        Assert.Equal(new[] { EMementoType.State }, History.Peek().MementoTypes);
        Assert.Equal(12.0, History.Peek().EditorState.GetValue<double>("FontSize"));

        // While undo is off no step is taken, and the last step keeps its own copy of the state.
        Undo.IsEnabled = false;
        try
        {
            state.SetValue("FontSize", 14.0);
        }
        finally
        {
            Undo.IsEnabled = true;
        }
        Assert.Equal(2, History.Count);
        Assert.Equal(12.0, History.Peek().EditorState.GetValue<double>("FontSize"));
    }

    [Fact]
    public void History_StartsAgainAtAnEditorOrLabelTypeChange_AndIsClosedWhileTheHomePageIsOpen()
    {
        EditorState state = NewHistory();
        var aggregator = Composition.Get<IEventAggregator>();
        state.SetValue("FontSize", 11.0);
        Assert.True(Undo.UnDoAvailable);

        aggregator.GetEvent<HomePageToggledEvent>().Publish(true);
        Assert.False(Undo.UnDoAvailable);
        aggregator.GetEvent<HomePageToggledEvent>().Publish(false);
        Assert.True(Undo.UnDoAvailable);

        aggregator.GetEvent<LabelEditorChangedEvent>().Publish("PlainEditor");
        Assert.False(Undo.UnDoAvailable);
        Assert.True(History.Single().IsBase);

        // Both label types have the same default table, so the data service's answer to the
        // switch changes no data (see the report on the order of the two answers).
        new TestLabelType("Undo test").MakeCurrent();
        var data = Composition.Get<IDataService>();
        data.ReplaceDataTable(data.CreateDefaultDataTable());
        state.SetValue("FontSize", 12.0);
        Assert.True(Undo.UnDoAvailable);
        new TestLabelType("Undo test too").MakeCurrent();
        Assert.False(Undo.UnDoAvailable);
        Assert.True(History.Single().IsBase);
    }
}
