using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.ComponentModel.Composition.ReflectionModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using DYMO.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.PipeMarking;
using DYMO.Rhino.PipeMarking.Configurations;
using DYMO.Rhino.PipeMarking.ViewModels;
using Xunit;

namespace DYMO.Tests;

/// <summary>
/// The pipe marking plug-in. Its label type (icon), view-model (WPF commands) and every
/// configuration's layout (arrow bitmaps, shapes and text objects of the engine hold WPF values)
/// need WPF, so the label is not built here: these tests cover the exports, the editor state as a
/// job file keeps it, and the standards' rules the editor and factory apply (minimum length, tape
/// and font recommendations).
/// </summary>
public class PipeMarkingTests
{
    private static double Mm(double millimetres) => LengthConverters.ToTWIPS(millimetres, MeasureUnits.Metric);

    private static double Inches(double inches) => LengthConverters.ToTWIPS(inches, MeasureUnits.English);

    [Fact]
    public void Plugin_ExportsItsLabelTypeEditorAndEveryConfiguration()
    {
        var catalog = PluginParts.Catalog(typeof(PipeMarkingType).Assembly);
        // A job names its editor by the state's editor name.
        var state = new PipeMarkingEditorState();
        PluginParts.AssertExports(catalog, typeof(PipeMarkingType), state.EditorName, typeof(PipeMarkingViewModel), ELabelLayoutType.HazmatLabels);

        // One composable configuration for each choice, the ones the editor state offers, each
        // named from the plug-in's resources.
        using var container = new CompositionContainer(catalog);
        var configurations = container.GetExportedValues<IPipeMarkingConfiguration>().ToList();
        Assert.Equal(Enum.GetValues<EPipeConfiguration>().OrderBy(t => t), configurations.Select(c => c.Type).OrderBy(t => t));
        Assert.Equal(configurations.Select(c => c.GetType()).OrderBy(t => t.Name), state.LabelConfigurations.Select(c => c.GetType()).OrderBy(t => t.Name));
        Assert.Equal(configurations.Count, configurations.Select(c => c.Name).Where(n => !string.IsNullOrEmpty(n)).Distinct().Count());
        Assert.Equal("ASME - arrow band around the pipe", configurations.Single(c => c.Type == EPipeConfiguration.ASME04).Name);
    }

    [Fact]
    public void EditorState_KeepsItsConfigurationDirectionAndDiameter_ThroughAJobFile()
    {
        var state = new PipeMarkingEditorState();
        Assert.Equal(EPipeConfiguration.ASME01, state.CurrentLabelConfiguration.Type);
        Assert.Equal(EFlowDirection.Right, state.FlowDirection);
        Assert.Equal(Inches(0.75), state.PipeDiameter);

        // Only the choice is stored: another instance reads back as the state's own one.
        state.CurrentLabelConfiguration = new ASME04Configuration();
        Assert.Same(state.LabelConfigurations.Single(c => c.Type == EPipeConfiguration.ASME04), state.CurrentLabelConfiguration);
        state.FlowDirection = EFlowDirection.Left;
        state.PipeDiameter = Mm(100);

        // The job file writes the state as an EditorState; opening it converts it back as the
        // label type's StateConverter does.
        var text = new StringWriter();
        using (var writer = XmlWriter.Create(text))
        {
            writer.Serialize<EditorState>(state);
        }
        using var reader = XmlReader.Create(new StringReader(text.ToString()));
        var read = reader.Deserialize<EditorState>();
        Assert.Equal("PipeMarkingEditor", read.EditorName);
        var reopened = new PipeMarkingEditorState();
        read.CopyPropertiesToOther(reopened);

        Assert.Equal(EPipeConfiguration.ASME04, reopened.LabelConfiguration);
        Assert.Equal(PaperOrientation.Portrait, reopened.CurrentLabelConfiguration.PaperOrientation);
        Assert.Equal(EFlowDirection.Left, reopened.FlowDirection);
        Assert.Equal(Mm(100), reopened.PipeDiameter, 6);
        Assert.Equal(state, reopened);
    }

    [Fact]
    public void AnsiMinimumLength_FollowsTheDiameterBands_AndWideTapeNeedsTwelveInches()
    {
        var asme = new ASME01Configuration();
        Assert.Equal(Inches(8), asme.GetMinLength(ELabelWidth.Width24mm, Mm(51)));
        Assert.Equal(Inches(12), asme.GetMinLength(ELabelWidth.Width24mm, Mm(52)));
        Assert.Equal(Inches(12), asme.GetMinLength(ELabelWidth.Width41mm, Mm(25)));
        Assert.Equal(Inches(24), asme.GetMinLength(ELabelWidth.Width24mm, Mm(250)));
        Assert.Equal(Inches(32), asme.GetMinLength(ELabelWidth.Width53mm, Mm(251)));

        // The arrow band's length comes from the pipe's circumference: no minimum.
        Assert.Equal(0, new ASME04Configuration().GetMinLength(ELabelWidth.Width24mm, Mm(300)));
    }

    [Fact]
    public void OtherMinimumLength_UsesMetricBandsOpenAtTheTop()
    {
        var other = new Other01Configuration();
        Assert.Equal(Mm(230), other.GetMinLength(ELabelWidth.Width12mm, Mm(29.9)));
        Assert.Equal(Mm(350), other.GetMinLength(ELabelWidth.Width12mm, Mm(30)));
        Assert.Equal(Mm(680), other.GetMinLength(ELabelWidth.Width53mm, Mm(100)));
        Assert.Equal(Mm(820), new Other02Configuration().GetMinLength(ELabelWidth.Width53mm, Mm(250)));
    }

    [Fact]
    public void RecommendedTape_NamesTheTapeAndTheLargestPipeItSuits_InTheUsersUnits()
    {
        var asme = new ASME02Configuration();
        Assert.Null(asme.GetRecommendedTapeSize(Mm(32), ELabelWidth.Width19mm, MeasureUnits.Metric));
        Assert.Equal("19 mm tape is ASME compliant only for pipe diameters up to 32 mm. Use a wider tape for this pipe.",
            asme.GetRecommendedTapeSize(Mm(40), ELabelWidth.Width19mm, MeasureUnits.Metric));
        // 51 mm is 2 1/64" to the nearest 64th.
        Assert.Equal("1\" tape is ASME compliant only for pipe diameters up to 2 1/64\". Use a wider tape for this pipe.",
            asme.GetRecommendedTapeSize(Mm(60), ELabelWidth.Width24mm, MeasureUnits.English));
        // ANSI has no limit for the widest tape; the other standard has one.
        Assert.Null(asme.GetRecommendedTapeSize(Mm(400), ELabelWidth.Width53mm, MeasureUnits.Metric));
        Assert.StartsWith("53.8 mm tape is ASME compliant only for pipe diameters up to 160 mm.",
            new Other01Configuration().GetRecommendedTapeSize(Mm(400), ELabelWidth.Width53mm, MeasureUnits.Metric));
    }

    [Fact]
    public void RecommendedFontSize_DependsOnTheDiameter_AndEachStandardMeasuresTheFontItsOwnWay()
    {
        var culture = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        try
        {
            var asme = new ASME01Configuration();
            var other = new Other02Configuration();
            Assert.Null(asme.GetRecommendedFontSize(Mm(18), ELabelWidth.Width24mm, MeasureUnits.Metric, 10));
            Assert.Equal("For a pipe diameter of 40.00 mm, ASME recommends a font size of at least 54 pt.",
                asme.GetRecommendedFontSize(Mm(40), ELabelWidth.Width24mm, MeasureUnits.Metric, 48));
            Assert.Null(asme.GetRecommendedFontSize(Mm(40), ELabelWidth.Width24mm, MeasureUnits.Metric, 72));

            // 75 DIPs is 19.8 mm: below the other standard's 20 mm letter for this pipe.
            Assert.Null(asme.GetRecommendedFontSize(Mm(40), ELabelWidth.Width24mm, MeasureUnits.Metric, 75));
            Assert.Equal("For a pipe diameter of 1 37/64\", ASME recommends a font size of at least 56 pt.",
                other.GetRecommendedFontSize(Mm(40), ELabelWidth.Width24mm, MeasureUnits.English, 75));
            Assert.Null(other.GetRecommendedFontSize(Mm(40), ELabelWidth.Width24mm, MeasureUnits.Metric, 76));
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }
}
