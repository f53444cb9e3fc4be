/*
 * Adds the DYMO.Prism.Common assembly to the service locator, which then yields the same
 * LoggingService for IDYMOLogging on each request, and checks that a logged warning appears in the
 * file that service names.
 */
using System.IO;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.Prism.Common.Interfaces;
using DYMO.Prism.Common.Services;
using Xunit;

namespace DYMO.Tests;

public class LoggingServiceTests
{
    [Fact]
    public void LoggingService_ComposedByTheLocator_WritesToItsLogFile()
    {
        ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Prism.Common");
        var logging = ServiceLocator.Instance.CreateServiceFromInterface<IDYMOLogging>().Value;
        Assert.IsType<LoggingService>(logging);
        Assert.Same(logging, ServiceLocator.Instance.CreateServiceFromInterface<IDYMOLogging>().Value);

        // The GUID makes the message unique, so text left in the file by earlier runs cannot
        // satisfy the assertion.
        var message = "logged-" + Guid.NewGuid();
        logging.Warning(message);

        // FileShare.ReadWrite lets this read open the file even if another handle has it open for
        // writing.
        using var stream = new FileStream(logging.LogFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        Assert.Contains(message, new StreamReader(stream).ReadToEnd());
    }
}
