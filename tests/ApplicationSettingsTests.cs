/*
 * Tests the application settings service that Composition hands out. Values set through it must
 * reach the per-user configuration file without a separate save call, and a freshly constructed
 * ApplicationSettings must read them back. Setting a value must raise PropertyChanged with the key
 * as the property name. Keys that were never set must yield 0 or null instead of throwing.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using DYMO.Common;
using DYMO.Prism.Common.Interfaces;
using DYMO.Prism.Common.Services;
using DYMO.Rhino.Common.Settings;
using Xunit;

namespace DYMO.Tests;

public class ApplicationSettingsTests
{
    [Fact]
    public void Settings_AreSavedInTheUsersConfigAndReadByANewInstance()
    {
        var settings = Composition.Get<IApplicationSettings>();
        var changed = new List<string>();
        ((INotifyPropertyChanged)settings).PropertyChanged += (_, e) => changed.Add(e.PropertyName);

        var recent = new StringCollection { "VinylBlkOnWht19mm", "DieCut12x12mm" };
        settings.SetValue(SettingsKeys.RECENTLY_USED_CASSETTES, recent);
        settings.SetValue(SettingsKeys.MEASURE_UNIT, MeasureUnits.Millimeter);
        string jobs = Directory.CreateDirectory(Path.Combine(Composition.DataHome, "jobs")).FullName;
        settings.SetStringValue("FakePrinterJobFileLibraryPath", jobs);

        // PerUserRoamingAndLocal gives the path of the local per-user config file. Reading that
        // file as raw text shows the values were written to disk, not just kept in memory.
        string userConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
        string saved = File.ReadAllText(userConfig);
        Assert.Contains("VinylBlkOnWht19mm", saved);
        Assert.Contains(jobs, saved);

        var again = new ApplicationSettings();
        Assert.Equal(recent.Cast<string>(), ((StringCollection)again.GetValue(SettingsKeys.RECENTLY_USED_CASSETTES)).Cast<string>());
        Assert.Equal(MeasureUnits.Metric, again.GetValue<MeasureUnits>(SettingsKeys.MEASURE_UNIT));
        Assert.Equal(jobs, again.GetStringValue("FakePrinterJobFileLibraryPath"));
        Assert.Contains(SettingsKeys.MEASURE_UNIT, changed);
    }

    [Fact]
    public void Settings_HaveTheDefaultsTheSuiteExpects()
    {
        var settings = Composition.Get<IApplicationSettings>();

        Assert.Equal("DYMO.Rhino.Common", settings.GetStringValue(SettingsKeys.PRINTER_COMMUNICATION_ASSEMBLY));
        Assert.Equal(0L, settings.GetLongValue("NeverSet"));
        Assert.Null(settings.GetStringValue("NeverSetEither"));
    }
}
