/*
 * An office printer descriptor whose status can be refreshed on demand.
 */
namespace DYMO.Rhino.Common.Interfaces
{
    public interface IOfficePrinterDescriptor : IPrinterDescriptor
    {
        #region Public Methods

        void UpdateOfficePrinterStatus();

        #endregion Public Methods
    }
}
