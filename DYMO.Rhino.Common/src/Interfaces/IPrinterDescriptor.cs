/*
 * Describes a printer for display: two header lines, model, name, images, default and connection
 * flags, and the printer it wraps. Images are WPF BitmapImage and ImageSource values, and
 * GetUriSource turns an image path into the Uri used to load them.
 */
using System;
using System.Windows;
using System.Timers;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using DYMO.Common;
using DYMO.DLS.Runtime;

namespace DYMO.Rhino.Common.Interfaces
{
    public interface IPrinterDescriptor
    {
        #region Public Properties

        string PrinterHeaderFirstLine { get; set; }
        string PrinterHeaderSecondLine { get; set; }
        string Model { get; set; }
        string PrinterName { get; set; }
        BitmapImage PrinterImage { get; set; }
        bool IsDefault { get; set; }
        bool IsConnected { get; }
        bool IsInstalled { get; }

        /// <summary>
        /// Typed as IGenericPrinter&lt;IConsumable&gt;, so a printer of any narrower consumable
        /// type can be assigned through covariance.
        /// </summary>
        IGenericPrinter<IConsumable> Printer { get; set; }

        #endregion Public Properties

        #region Read Only Properties

        ImageSource PrinterConnected { get; }
        BitmapImage PrinterIcon { get; }

        #endregion Read Only Properties

        #region Public Methods

        Uri GetUriSource(string imagePath);

        #endregion Public Methods

        /// <summary>
        /// The index of this printer among the listed printers.
        /// </summary>
        int PrinterIndex { get; }
    }
}
