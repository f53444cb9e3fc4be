using System.ComponentModel.Composition;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.Practices.Prism.Events;
using Locator = DYMO.CrossPlatform.Common.ServiceLocator.ServiceLocator;

// The services are one shared composition, as in the program, so tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DYMO.Tests;

/// <summary>
/// Composes the services as the program's start does: one MEF container over the suite's
/// assemblies, the event aggregator in it, and the Prism service locator pointed at it. Files the
/// suite keeps under the user's application data go to a folder of the test run.
/// </summary>
public static class Composition
{
    public static readonly string DataHome = Path.Combine(Path.GetTempPath(), "dymo-tests-" + Guid.NewGuid().ToString("N"));

    private static readonly Lazy<Locator> _locator = new(() =>
    {
        foreach (var assembly in new[] { "DYMO.Prism.Common", "DYMO.Rhino.Common", "DYMO.Rhino.Services" })
        {
            Locator.Instance.AddAssemblyToLocator(assembly);
        }
        Locator.Instance.Container.ComposeExportedValue<IEventAggregator>(new EventAggregator());
        Microsoft.Practices.ServiceLocation.ServiceLocator.SetLocatorProvider(() => Locator.Instance);
        return Locator.Instance;
    });

    [ModuleInitializer]
    internal static void RedirectUserData()
    {
        Directory.CreateDirectory(DataHome);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
    }

    public static Locator Services => _locator.Value;

    public static T Get<T>() => Services.GetInstance<T>();
}
