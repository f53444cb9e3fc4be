/*
 * Checks how PrinterCommunicationLoader.LoadLibrary handles assembly names, whether or not they
 * end in ".dll": it returns an instance of the requested type, returns null when the type is not
 * found, and throws for names that are empty or have path parts, or that match no assembly.
 */
using System.IO;
using DYMO.Printer.Communication.Base.FileSystem;
using DYMO.Printer.Communication.Base.Interfaces;
using Xunit;

namespace DYMO.Tests;

public class PrinterCommunicationLoaderTests
{
    [Fact]
    public void LoadLibrary_CreatesFirstConcreteTypeOfTheNamedAssembly()
    {
        var component = PrinterCommunicationLoader.LoadLibrary<FileComponent>("DYMO.Printer.Communication.Base.dll");
        Assert.NotNull(component);
        // Asking this assembly for IRhinoCommunication gives null rather than an exception.
        Assert.Null(PrinterCommunicationLoader.LoadLibrary<IRhinoCommunication>("DYMO.Printer.Communication.Base"));
    }

    [Theory]
    [InlineData("")]
    [InlineData("..")]
    [InlineData("../DYMO.Printer.Communication.Base")]
    public void LoadLibrary_RefusesNamesThatAreNotPlain(string name)
    {
        // An empty name, a parent reference and a relative path all raise ArgumentException.
        Assert.Throws<ArgumentException>(() => PrinterCommunicationLoader.LoadLibrary<FileComponent>(name));
    }

    [Fact]
    public void LoadLibrary_MissingAssemblyThrows()
    {
        // A plain name that matches no assembly raises FileNotFoundException instead of returning
        // null.
        Assert.Throws<FileNotFoundException>(() => PrinterCommunicationLoader.LoadLibrary<FileComponent>("NoSuchLibrary"));
    }
}
