using System.IO;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Services.TemplateService;
using Xunit;

namespace DYMO.Tests;

/// <summary>
/// The user's saved defaults behind the template service's SaveAsDefault, SaveAsDefaultItem and
/// ResetCustomDefaults. The template service itself looks for its template packs beside the
/// Windows Forms executable, so it is not composed here; its list of saved defaults is.
/// </summary>
public class TemplateServiceTests
{
    /// <summary>
    /// The application's data folder, which the logger makes when the program starts.
    /// </summary>
    private static string DataFolder => Path.GetDirectoryName(Composition.Get<IDYMOLogging>().LogFileName);

    private static EditorState State(int ports)
    {
        var state = new EditorState("PatchPanelEditor");
        state.SetValue("NumberOfPorts", ports);
        return state;
    }

    [Fact]
    public void SavedDefaults_AreReadBackFromStorage_OneForEachLabelType()
    {
        Assert.True(Directory.Exists(DataFolder));
        SaveAsDefaultList saved = SaveAsDefaultList.GetFromStorage();
        saved.AddTemplate("Test patch panel", State(24));
        saved.AddTemplate("Test other", State(12));
        saved.AddTemplate("Test patch panel", State(48));

        SaveAsDefaultList stored = SaveAsDefaultList.GetFromStorage();
        Assert.Single(stored, item => item.LabelType == "Test patch panel");
        Assert.Equal(48, stored.GetTemplate("Test patch panel").GetValue<int>("NumberOfPorts"));
        Assert.Equal(12, stored.GetTemplate("Test other").GetValue<int>("NumberOfPorts"));

        // The label types catch this to fall back on their own defaults.
        Assert.Throws<ArgumentException>(() => stored.GetTemplate("Test never saved"));
    }

    [Fact]
    public void DefaultsFileThatCannotBeRead_GivesNoDefaults_AndIsWrittenAfresh()
    {
        string file = Path.Combine(DataFolder, "SaveAsDefault.xml");
        File.WriteAllText(file, "<ArrayOfSaveAsDefaultItem><SaveAsDefaultItem>");

        SaveAsDefaultList saved = SaveAsDefaultList.GetFromStorage();
        Assert.Empty(saved);
        saved.AddTemplate("Test patch panel", State(24));
        Assert.Equal(24, SaveAsDefaultList.GetFromStorage().GetTemplate("Test patch panel").GetValue<int>("NumberOfPorts"));
    }
}
