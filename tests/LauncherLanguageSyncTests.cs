using RhinoLauncher;
using Xunit;

namespace DYMO.Tests;

public class LauncherLanguageSyncTests
{
    [Fact]
    public void LanguageSync_WithNothingSaved_KeepsTheCurrentLanguage()
    {
        // On this machine there is no registry, as on a Windows machine where neither the
        // application nor the installer saved a language.
        Assert.False(LauncherLanguageSync.TryRead(out int saved));
        Assert.Equal(0, saved);

        int lcid = 1033;
        Assert.False(LauncherLanguageSync.TryReadInstallerLanguage(ref lcid));
        Assert.Equal(1033, lcid);
    }
}
