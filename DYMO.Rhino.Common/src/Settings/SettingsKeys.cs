namespace DYMO.Rhino.Common.Settings
{
    /// <summary>
    /// Names of the application settings (IApplicationSettings) that the suite reads and writes.
    /// </summary>
    public static class SettingsKeys
    {
        public const string MEASURE_UNIT = "MeasureUnit";
        public const string INI_CASSETTE_SELECTION = "IniCassetteSelection";
        public const string DISPLAY_FULL_FLAG_LABEL = "DisplayFullFlagLabel";
        public const string RECENTLY_USED_CASSETTES = "RecentlyUsedCassettes";
        public const string HELP_BALLOON_CACHE = "HelpBalloonCache";

        /// <summary>
        /// When set, the XTL printers load the communication library named by
        /// PRINTER_COMMUNICATION_ASSEMBLY instead of "XTLCommunicationLibrary" (self testing).
        /// </summary>
        public const string USE_FAKE_PRINTER = "UseFakePrinter";
        public const string PRINTER_COMMUNICATION_ASSEMBLY = "PrinterCommunicationAssembly";
    }
}
