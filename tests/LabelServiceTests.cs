using DYMO.DLS.Runtime;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces.Services;
using Microsoft.Practices.Prism.Events;
using Xunit;
using Locator = DYMO.CrossPlatform.Common.ServiceLocator.ServiceLocator;

namespace DYMO.Tests;

/// <summary>
/// The label service as MEF composes it. Labels and label objects of the stand-in engine hold WPF
/// values (bounds, colours), so no label is made or selected here: this covers the bulk changes.
/// </summary>
public class LabelServiceTests
{
    private static readonly TestLabelType Plain = new("Plain");

    /// <summary>
    /// Makes sure a label type is current (the undo service reads it at the end of each bulk
    /// change), with a clean job so that nobody is asked to save.
    /// </summary>
    internal static void UsePlainLabelType()
    {
        Composition.Get<IJobFileService>().DirtyFlag = false;
        var labelTypes = Composition.Get<ILabelTypeService>();
        if (labelTypes.CurrentLabelType == null)
        {
            labelTypes.CurrentLabelType = Plain;
        }
    }

    [Fact]
    public void BulkChange_OnlyTheOutermostPairIsAnnounced_AndAStrayEndIsIgnored()
    {
        UsePlainLabelType();
        var service = Composition.Get<ILabelService>();
        Assert.Same(service, Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<ILabelService>());
        Assert.Same(service, Locator.Instance.CreateServiceFromInterface<ILabelService>().Value);

        using var log = new EventRecorder()
            .Watch<LabelLayoutBulkChangeBegin, bool>(_ => "begin")
            .Watch<LabelLayoutBulkChangeEnd, bool>(_ => "end")
            .Watch<LabelLayoutChangedEvent, Label>(_ => "layout");
        service.BeginBulkChange();
        service.BeginBulkChange();
        service.EndBulkChange();
        Assert.Equal(new[] { "begin" }, log.Entries);
        service.EndBulkChange();
        service.EndBulkChange();
        service.BeginBulkChange();
        service.EndBulkChange();
        Assert.Equal(new[] { "begin", "end", "begin", "end" }, log.Entries);
    }
}
