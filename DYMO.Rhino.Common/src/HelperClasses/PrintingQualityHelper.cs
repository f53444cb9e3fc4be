using System;
using System.Collections.ObjectModel;
using DYMO.Rhino.Common.Enums;

namespace DYMO.Rhino.Common.HelperClasses
{
    /// <summary>
    /// Helper class which gets the list of PrintQualityOption
    /// </summary>
    public static class PrintingQualityHelper
    {
        /// <summary>
        /// Method creates the PrintingQualityWrapper object for each print quality option.
        /// </summary>
        /// <returns>list of PrintingQualityWrapper</returns>
        public static ObservableCollection<PrintingQualityWrapper> CreatePrintingQualityList()
        {
            ObservableCollection<PrintingQualityWrapper> printingModes = new ObservableCollection<PrintingQualityWrapper>();
            // One entry per print quality value, in declared order.
            foreach (EPrintQualityOption type in Enum.GetValues(typeof(EPrintQualityOption)))
            {
                printingModes.Add(new PrintingQualityWrapper(type));

            }
            return printingModes;
        }
    }
    /// <summary>
    /// Class wraps PrintingQualityLevel enumeration with its localized description.
    /// </summary>
    public class PrintingQualityWrapper
    {

        #region Data
        /// <summary>
        /// Quality value this menu item stands for; set only in the constructor.
        /// </summary>
        public EPrintQualityOption Quality_Type { get; private set; }
        #endregion

        #region constructor
        public PrintingQualityWrapper(EPrintQualityOption type)
        {
            Quality_Type = type;
        }
        #endregion

        #region methods
        /// <summary>
        /// Localized Quality Level Value
        /// </summary>
        public String Localized_Quality_Type
        {
            // Text comes from the enum value's localized description.
            get { return DYMO.Common.Tools.GetLocalizedDescription(Quality_Type); }
        }
        /// <summary>
        /// to return the string representation of the class
        /// </summary>
        /// <returns>Quality level description</returns>
        public override string ToString()
        {
            return DYMO.Common.Tools.GetLocalizedDescription(Quality_Type);
        }
        #endregion
    }
}
