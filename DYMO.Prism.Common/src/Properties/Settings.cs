using System.Collections.Specialized;
using System.Configuration;

namespace DYMO.Prism.Common.Properties
{
    /// <summary>
    /// The application's own settings, kept per user in user.config, with their defaults. The
    /// property names are the setting names the suite reads and writes (its SettingsKeys).
    /// </summary>
    internal sealed partial class Settings
    {
        [UserScopedSetting]
        [DefaultSettingValue("Inch")]
        public string MeasureUnit
        {
            get { return (string)this[nameof(MeasureUnit)]; }
            set { this[nameof(MeasureUnit)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string IniCassetteSelection
        {
            get { return (string)this[nameof(IniCassetteSelection)]; }
            set { this[nameof(IniCassetteSelection)] = value; }
        }

        [UserScopedSetting]
        public StringCollection RecentlyUsedCassettes
        {
            get { return (StringCollection)this[nameof(RecentlyUsedCassettes)]; }
            set { this[nameof(RecentlyUsedCassettes)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool DisplayFullFlagLabel
        {
            get { return (bool)this[nameof(DisplayFullFlagLabel)]; }
            set { this[nameof(DisplayFullFlagLabel)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string HelpBalloonCache
        {
            get { return (string)this[nameof(HelpBalloonCache)]; }
            set { this[nameof(HelpBalloonCache)] = value; }
        }

        /// <summary>
        /// With UseFakePrinter the XTL printers talk to the library named by
        /// PrinterCommunicationAssembly: by default the suite's printer simulator.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UseFakePrinter
        {
            get { return (bool)this[nameof(UseFakePrinter)]; }
            set { this[nameof(UseFakePrinter)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("DYMO.Rhino.Common")]
        public string PrinterCommunicationAssembly
        {
            get { return (string)this[nameof(PrinterCommunicationAssembly)]; }
            set { this[nameof(PrinterCommunicationAssembly)] = value; }
        }
    }
}
