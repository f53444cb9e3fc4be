// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): conversions of device-independent pixels.
namespace DYMO.WPFCommon.Controls
{
    /// <summary>
    /// WPF device-independent pixels are 1/96 inch.
    /// </summary>
    public static class DipHelper
    {
        private const double DipsPerInch = 96.0;
        private const double CmPerInch = 2.54;

        public static double DipToInch(double dip)
        {
            return dip / DipsPerInch;
        }

        public static double DipToCm(double dip)
        {
            return dip / DipsPerInch * CmPerInch;
        }

        public static double CmToDip(double cm)
        {
            return cm / CmPerInch * DipsPerInch;
        }
    }
}
