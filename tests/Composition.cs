using System.IO;
using System.Runtime.CompilerServices;
using DYMOID;
using Locator = DYMO.CrossPlatform.Common.ServiceLocator.ServiceLocator;

// The services are one shared composition, as in the program, so tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DYMO.Tests;

/// <summary>
/// The services composed by the program's start (DYMOID's Bootstrapper), over the services'
/// assemblies: the label plug-ins are left out, as their label types build WPF images when they
/// are made. Files the suite keeps under the user's application data go to a folder of the test
/// run.
/// </summary>
public static class Composition
{
    public static readonly string DataHome = Path.Combine(Path.GetTempPath(), "dymo-tests-" + Guid.NewGuid().ToString("N"));

    [ModuleInitializer]
    internal static void RedirectUserData()
    {
        Directory.CreateDirectory(DataHome);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
    }

    public static Locator Services => Bootstrapper.Compose("DYMO.Prism.Common", "DYMO.Rhino.Common", "DYMO.Rhino.Services");

    public static T Get<T>() => Services.GetInstance<T>();
}
