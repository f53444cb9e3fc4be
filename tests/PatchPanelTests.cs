using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using DYMO.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.PatchPanel;
using Xunit;

namespace DYMO.Tests;

/// <summary>
/// The patch panel plug-in. Its label type loads its icon in its constructor and its
/// factory, splitter, model and view-model work on WPF values (bounds, colours, a
/// DependencyObject), so none of them runs here: these tests cover the exports MEF finds the
/// plug-in by and the editor state the factory and the splitter lay the ports and groups out from.
/// </summary>
public class PatchPanelTests
{
    /// <summary>
    /// The contracts the plug-in's types are exported under (DYMOExport, LabelEditorExport) and
    /// the types, read from the assembly's metadata: some editor view-models cannot be loaded
    /// without WPF.
    /// </summary>
    internal static ILookup<string, string> Exports(Assembly plugin)
    {
        using var pe = new PEReader(File.OpenRead(plugin.Location));
        MetadataReader reader = pe.GetMetadataReader();
        var exports = new List<(string Contract, string Type)>();
        foreach (TypeDefinition type in reader.TypeDefinitions.Select(reader.GetTypeDefinition))
        {
            foreach (CustomAttribute attribute in type.GetCustomAttributes().Select(reader.GetCustomAttribute))
            {
                if (attribute.Constructor.Kind != HandleKind.MemberReference)
                {
                    continue;
                }
                EntityHandle attributeType = reader.GetMemberReference((MemberReferenceHandle)attribute.Constructor).Parent;
                string name = attributeType.Kind == HandleKind.TypeReference ? reader.GetString(reader.GetTypeReference((TypeReferenceHandle)attributeType).Name) : null;
                if (name == "DYMOExportAttribute" || name == "LabelEditorExportAttribute")
                {
                    object contract = attribute.DecodeValue(new ArgumentTypes()).FixedArguments[0].Value;
                    exports.Add(((string)contract, reader.GetString(type.Namespace) + "." + reader.GetString(type.Name)));
                }
            }
        }
        return exports.ToLookup(e => e.Contract, e => e.Type);
    }

    /// <summary>
    /// Names the types of attribute arguments; a typeof argument reads as the type's full name,
    /// the contract name MEF gives it.
    /// </summary>
    private sealed class ArgumentTypes : ICustomAttributeTypeProvider<string>
    {
        public string GetPrimitiveType(PrimitiveTypeCode typeCode) => typeCode.ToString();

        public string GetSystemType() => "System.Type";

        public string GetSZArrayType(string elementType) => elementType + "[]";

        public string GetTypeFromDefinition(MetadataReader reader, TypeDefinitionHandle handle, byte rawTypeKind) => reader.GetString(reader.GetTypeDefinition(handle).Name);

        public string GetTypeFromReference(MetadataReader reader, TypeReferenceHandle handle, byte rawTypeKind)
        {
            TypeReference type = reader.GetTypeReference(handle);
            return reader.GetString(type.Namespace) + "." + reader.GetString(type.Name);
        }

        public string GetTypeFromSerializedName(string name) => name.Split(',')[0];

        public PrimitiveTypeCode GetUnderlyingEnumType(string type) => PrimitiveTypeCode.Int32;

        public bool IsSystemType(string type) => type == "System.Type";
    }

    private static List<string> Changes(INotifyPropertyChanged state)
    {
        var names = new List<string>();
        state.PropertyChanged += (_, e) => names.Add(e.PropertyName);
        return names;
    }

    [Fact]
    public void Plugin_ExportsItsLabelTypeAndItsEditorUnderTheNameItsJobsCarry()
    {
        var exports = Exports(typeof(PatchPanelEditorState).Assembly);
        string editorName = new PatchPanelEditorState().EditorName;

        Assert.Equal(new[] { "DYMO.Rhino.PatchPanel.PatchPanelLabelType" }, exports[AttributedModelServices.GetContractName(typeof(ILabelType))]);
        Assert.Equal(new[] { "DYMO.Rhino.PatchPanel.ViewModels.PatchPanelEditorViewModel" }, exports[editorName]);
        Assert.Equal("PatchPanelEditor", editorName);
    }

    [Fact]
    public void JobState_ComesBackFromTheJobFileAsAPatchPanelState()
    {
        var state = new PatchPanelEditorState { NumberOfPorts = 48, NumberOfPortsPerGroup = 12, SingleLabel = true };
        state.SetCenterToCenterDistance(0.5, MeasureUnits.Inch);
        state.SetGroupGap(1, MeasureUnits.Inch);

        // The job file holds the state as a plain EditorState; the label type converts it back.
        string xml = XMLSerializationHelpers.SerializeToString<EditorState>(state);
        var read = XMLSerializationHelpers.DeserializeFromString<EditorState>(xml);
        var loaded = new PatchPanelEditorState(read);

        Assert.Equal("PatchPanelEditor", read.EditorName);
        Assert.Equal((48, 12, 4, true), (loaded.NumberOfPorts, loaded.NumberOfPortsPerGroup, loaded.NumberOfGroups, loaded.SingleLabel));
        Assert.Equal(720, loaded.CenterToCenterDistance, 6);
        Assert.Equal(1440, loaded.GroupGap, 6);
        Assert.Equal(8640, loaded.GroupDistance, 6);
    }

    [Fact]
    public void PortsAndGroups_APartialGroupIsDropped_AndTheGroupWidthFollowsTheSpacing()
    {
        var state = new PatchPanelEditorState { NumberOfPorts = 26, NumberOfPortsPerGroup = 6 };

        Assert.Equal(4, state.NumberOfGroups);
        Assert.Equal(2, state.NumberOfExcessPorts);
        Assert.Equal(877.5 * 6, state.GroupDistance, 6);
        Assert.Equal(6 * PatchPanelEditorState.MIN_C2C_DISTANCE, state.MinGroupDistance, 6);
        Assert.Equal(6 * PatchPanelEditorState.MAX_C2C_DISTANCE, state.MaxGroupDistance, 6);

        // Setting the width of a group sets the spacing of its ports.
        state.GroupDistance = 6000;
        Assert.Equal(1000, state.CenterToCenterDistance, 6);
        Assert.Equal(1000.0 / 1440, state.GetCenterToCenterDistance(MeasureUnits.Inch), 6);
    }

    [Fact]
    public void Changes_OfTheInputsAreRelayedToTheValuesDerivedFromThem()
    {
        var state = new PatchPanelEditorState();
        var changes = Changes(state);

        state.NumberOfPortsPerGroup = 4;
        Assert.Equal(new[] { "GroupDistance", "MaxGroupDistance", "MinGroupDistance", "NumberOfExcessPorts", "NumberOfGroups", "NumberOfPortsPerGroup" }, changes.Order());

        changes.Clear();
        state.CenterToCenterDistance = 600;
        Assert.Equal(new[] { "CenterToCenterDistance", "GroupDistance", "ImagePath" }, changes.Order());

        changes.Clear();
        state.GroupGap = 1000;
        state.SingleLabel = true;
        Assert.Equal(new[] { "GroupGap", "SingleLabel" }, changes);
    }

    [Fact]
    public void Spacing_WithinOneTwipIsNoChange()
    {
        var state = new PatchPanelEditorState();
        var changes = Changes(state);

        state.CenterToCenterDistance = 878.2;
        Assert.Empty(changes);
        Assert.Equal(877.5, state.CenterToCenterDistance);

        // A group width that comes back to the same spacing still tells its own binding.
        state.GroupDistance = 877.5 * 6;
        Assert.Equal(new[] { "GroupDistance" }, changes);

        state.CenterToCenterDistance = 879;
        Assert.Equal(879, state.CenterToCenterDistance);
    }

    [Fact]
    public void Clone_IsIndependentAndRelaysItsOwnChanges()
    {
        var state = new PatchPanelEditorState { NumberOfPorts = 12 };
        var clone = (PatchPanelEditorState)state.Clone();
        var stateChanges = Changes(state);
        var cloneChanges = Changes(clone);

        clone.NumberOfPorts = 36;

        Assert.Equal(12, state.NumberOfPorts);
        Assert.Empty(stateChanges);
        Assert.Contains("NumberOfGroups", cloneChanges);
        Assert.Equal(6, clone.NumberOfGroups);
    }

    [Fact]
    public void Groups_OfNoPortsCannotBeCounted_AndFewerPortsThanAGroupLeaveNoExcess()
    {
        var state = new PatchPanelEditorState { NumberOfPorts = 4, NumberOfPortsPerGroup = 6 };
        Assert.Equal(0, state.NumberOfGroups);
        Assert.Equal(0, state.NumberOfExcessPorts);

        state.NumberOfPortsPerGroup = 0;
        Assert.Throws<DivideByZeroException>(() => state.NumberOfGroups);
        Assert.Throws<DivideByZeroException>(() => state.NumberOfExcessPorts);
    }
}
