/*
 * Carries a snapshot of a printer's status for display: a title, a description, a consumable
 * (IConsumable), a critical flag and a sheet-printer flag. All values come in through the
 * five-argument constructor and can only be read afterwards, since no property has a setter. The
 * class also exposes a PropertyChanged event for binding.
 */
using System;
using System.ComponentModel;
using DYMO.DLS.Runtime;

namespace DYMO.Rhino.Common.Printing
{
    public class PrinterStatusInfo : INotifyPropertyChanged
    {
        #region Declarations

        private string _statusTitle;
        private string _statusDesc;
        private IConsumable _availableSKU;
        private bool _isCritical;
        private bool _isSheetPrinter;

        #endregion //Declarations

        #region Constructors

        /// <summary>
        /// All fields keep their defaults here: null strings and consumable, false flags. With no
        /// setters, such an instance stays that way.
        /// </summary>
        public PrinterStatusInfo()
        {
        }
        /// <summary> 
        /// Constructor 
        /// </summary>
        public PrinterStatusInfo(String statusTitle, string statusDesc, IConsumable availableSKU, bool isCritical, bool isSheetPrinter)
        {
            _statusTitle = statusTitle;
            _statusDesc = statusDesc;
            _availableSKU = availableSKU;
            _isCritical = isCritical;
            _isSheetPrinter = isSheetPrinter;
        }

        #endregion //Constructors

        #region Properties

        public String StatusTitle
        {
            get
            {
                return _statusTitle;
            }
        }

        public string StatusDesc
        {
            get
            {
                return _statusDesc;
            }
        }

        /// <summary>
        /// Returns the same reference that was given to the constructor, which may be null.
        /// </summary>
        public IConsumable AvailableSKU
        {
            get 
            {
                return _availableSKU;
            }
        }

        public bool IsCritical
        {
            get
            {
                return _isCritical;
            }
        }

        public bool IsSheetPrinter
        {
            get
            {
                return _isSheetPrinter;
            }
        }
        #endregion //Properties

        #region INotifyProperyChanged Members

        /// <summary> 
        /// One of the property of an object has changed. 
        /// </summary> 
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary> 
        /// Raise the PropertyChanged event. 
        /// </summary> 
        /// <param name="propertyName">property name</param> 
        private void OnPropertyChanged(string propertyName)
        {
            // With no handler attached the event is null, so this check avoids a
            // NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
