// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): cable diameter limits of the cable editors.
namespace DYMO.WPFCommon.Controls
{
    /// <summary>
    /// Smallest and largest cable diameters, in device-independent pixels (1/96 inch), that the
    /// cable wrap and flag editors accept. The values are this stand-in's own limits.
    /// </summary>
    public static class CableDiameters
    {
        /// <summary>0.1 inch.</summary>
        public const double MinDiameter = 9.6;

        /// <summary>2 inches.</summary>
        public const double MaxDiameter = 192.0;

        /// <summary>0.1 inch.</summary>
        public const double MinFlagDiameter = 9.6;

        /// <summary>1 inch.</summary>
        public const double MaxFlagDiameter = 96.0;
    }
}
