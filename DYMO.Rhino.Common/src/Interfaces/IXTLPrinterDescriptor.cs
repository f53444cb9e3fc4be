/*
 * Adds battery state to a printer descriptor: an error flag, a charging flag and a status icon.
 * UpdateBatteryStatus refreshes them, so call it when current values are needed.
 */
using System.Windows;
using System.Windows.Media;

using DYMO.DLS.Runtime;

namespace DYMO.Rhino.Common.Interfaces
{
    public interface IXTLPrinterDescriptor : IPrinterDescriptor
    {
        #region Public Properties

        bool HasBatteryError { get; }
        bool IsCharging { get; }

        ImageSource BatteryStatusIcon { get; }

        #endregion Public Properties

        #region Public Methods

        void UpdateBatteryStatus();

        #endregion Public Methods
    }
}
