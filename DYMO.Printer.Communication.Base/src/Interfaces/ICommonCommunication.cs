#region Includes
using System;

#endregion

namespace DYMO.Printer.Communication.Base.Interfaces;

/// <summary>
/// Common printer communication class between RhinoComLibrary and SshRhinoCommunication 
/// </summary>
public interface ICommonCommunication
{
    #region Methods

    /// <summary>
    /// Gets the OS, FW, App, MW and overall versions.
    /// </summary>
    /// <param name="osVersion">The OS version.</param>
    /// <param name="fwVersion">The FW version.</param>
    /// <param name="appVersion">The app version.</param>
    /// <param name="mwVersion">The MW version.</param>
    /// <param name="overallVersion">The overall version.</param>
    void GetVersions(out string osVersion, out string fwVersion, out string appVersion, out string mwVersion,
        out string overallVersion);

    /// <summary>
    /// Gets a Fully Qualified Path to the directory where the update library is located.  This is a relative path
    /// to where the application is running.
    /// </summary>
    /// <returns>The path of the update library location.</returns>
    string GetUpdateLibraryPath();

    /// <summary>
    /// Applies the firmware update located in the update source path.
    /// </summary>
    /// <param name="updateSourcePath">The path to the update file.</param>
    void ApplyUpdate(string updateSourcePath);

    /// <summary>
    /// Reboots the printer.
    /// </summary>
    /// <remarks>Reboot will unload the library and force you to re-Open the communication with the device.</remarks>
    void Reboot();

    /// <summary>
    /// Gets the Device Id as a string.
    /// </summary>
    string GetDeviceId();

    /// <summary>
    /// Returns the printer type reported by the connected device.
    /// </summary>
    string GetPrinterType();

    #endregion

    #region Events

    /// <summary>
    /// Raised when a USB-connected printer goes away; the connection has to be opened again
    /// afterwards.
    /// </summary>
    event EventHandler OnUsbPrinterDisconnect;
    /// <summary>
    /// lockDevice asks for exclusive use of the printer while it is open.
    /// </summary>
    void Open(string printerName, bool lockDevice);
    void Close();

    #endregion
}
