using System;
using System.Collections.ObjectModel;

using DYMO.Rhino.Common.Enums;

using System.Windows.Media.Imaging;
using System.Windows;

namespace DYMO.Rhino.Common.HelperClasses
{
    /// <summary>
    /// Helper class which gets the list of PrintingGroup
    /// </summary>
    public static class PrintingMenuHelper
    {
        /// <summary>
        /// Method creates the PrintingMenuWrapper object for printing group.
        /// </summary>
        /// <returns>list of PrintingMenuWrapper</returns>
        public static ObservableCollection<PrintingMenuWrapper> CreatePrintingMenuList()
        {
            ObservableCollection<PrintingMenuWrapper> printingModes = new ObservableCollection<PrintingMenuWrapper>();
            // One entry per enum value, in the enum's declared order.
            foreach (EPrintingGroup type in Enum.GetValues(typeof(EPrintingGroup)))
            {
                printingModes.Add(new PrintingMenuWrapper(type));

            }
            return printingModes;
        }
    }

    /// <summary>
    /// Class wraps Printer Group enumeration with its localized description.
    /// </summary>
    public class PrintingMenuWrapper
    {

        /// <summary>
        /// Spaces in these pack URIs are part of the resource file names.
        /// </summary>
        public const string imageXTL = "pack://application:,,,/DYMO.Rhino.Common;component/Resources/Images/PrinterImages/XTL Printer.png";
        public const string image4XL = "pack://application:,,,/DYMO.Rhino.Common;component/Resources/Images/PrinterImages/LW 4XL.png";
        public const string imageOffice = "pack://application:,,,/DYMO.Rhino.Common;component/Resources/Images/PrinterImages/Desktop Printer.png";
        public const string imageRhino = @"pack://application:,,,/DYMO.Rhino.Common;component/Resources/Images/PrinterImages/Rhino.png";
        #region Data
        public EPrintingGroup Menu_Type { get; private set; }
        #endregion

        #region constructor
        public PrintingMenuWrapper(EPrintingGroup type)
        {
            Menu_Type = type;
        }
        #endregion

        #region methods
        /// <summary>
        /// Gets the localized value of printer group string ("DYMO LabelWriter XTL Printers" )
        /// </summary>
        public String Localized_Menu_Type
        {
            // Text comes from the enum value's localized description.
            get { return DYMO.Common.Tools.GetLocalizedDescription(Menu_Type); }
        }

        /// <summary>
        /// Gets the actual image object for the printer
        /// </summary>
        public BitmapImage Localized_Menu_Image
        {
            get
            {
                // A new image is built on every read of the property.
                BitmapImage bitmap = new BitmapImage();
                bitmap.BeginInit();
                if (Menu_Type == EPrintingGroup.XlsPrinter)
                {
                    bitmap.UriSource = new Uri(PrintingMenuWrapper.imageXTL);
                }
                else if (Menu_Type == EPrintingGroup.LabelWriter4XL)
                {
                    bitmap.UriSource = new Uri(PrintingMenuWrapper.image4XL);
                }
                else if (Menu_Type == EPrintingGroup.RhinoPrinter)
                {
                    bitmap.UriSource = new Uri(PrintingMenuWrapper.imageRhino);
                }
                else
                {
                    // Any group without its own image shows the desktop printer icon.
                    bitmap.UriSource = new Uri(PrintingMenuWrapper.imageOffice);
                }
                bitmap.EndInit();
                return bitmap;
            }
        }
        /// <summary>
        /// to return the string representation of the class
        /// </summary>
        /// <returns> The string name of the class</returns>
        public override string ToString()
        {
            return DYMO.Common.Tools.GetLocalizedDescription(Menu_Type);
        }
        #endregion
    }
}
