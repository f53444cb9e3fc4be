using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Interfaces;
using DYMO.WPFCommon.MVVM;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;

namespace DYMO.Rhino.Common.Printers
{
    /// <summary>
    /// Common part of the printer list items: the header lines, model, name and image shown for a
    /// printer, and its connection state. Image paths are relative to this assembly.
    /// </summary>
    public abstract class BasePrinterDescriptor : BasePropertyNotify, IPrinterDescriptor
    {
        private const string ASSEMBLY_PACK_URI = "pack://application:,,,/DYMO.Rhino.Common;component";
        private const string STATUS_CONNECTED_ICON = "/Resources/Images/icon_USBconnectedPrinter.png";
        private const string STATUS_DISCONNECTED_ICON = "/Resources/Images/StatusDisconnected.png";

        private string _printerHeaderFirstLine;
        private string _printerHeaderSecondLine;
        private string _model;
        private string _printerName;
        private BitmapImage _printerImage;
        private bool _isDefault;
        private IGenericPrinter<IConsumable> _printer;
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Takes the names from the printer: the first header line is the printer's own name once
        /// it is installed, its display name before that.
        /// </summary>
        protected void Initialize(IGenericPrinter<IConsumable> printer)
        {
            Printer = printer;
            if (printer != null)
            {
                PrinterName = printer.PrinterName;
                Model = printer.PrinterModel;
                PrinterHeaderFirstLine = IsInstalled ? printer.PrinterName : printer.DisplayName;
                PrinterHeaderSecondLine = printer.DisplayName;
            }
        }

        protected IEventAggregator EventAggregator
        {
            get
            {
                if (_eventAggregator == null)
                {
                    _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
                }
                return _eventAggregator;
            }
        }

        #region IPrinterDescriptor Members

        public virtual string PrinterHeaderFirstLine
        {
            get { return _printerHeaderFirstLine; }
            set
            {
                _printerHeaderFirstLine = value;
                OnPropertyChanged("PrinterHeaderFirstLine");
            }
        }

        public virtual string PrinterHeaderSecondLine
        {
            get { return _printerHeaderSecondLine; }
            set
            {
                _printerHeaderSecondLine = value;
                OnPropertyChanged("PrinterHeaderSecondLine");
            }
        }

        public string Model
        {
            get { return _model; }
            set
            {
                _model = value;
                OnPropertyChanged("Model");
            }
        }

        public string PrinterName
        {
            get { return _printerName; }
            set
            {
                _printerName = value;
                OnPropertyChanged("PrinterName");
            }
        }

        public BitmapImage PrinterImage
        {
            get { return _printerImage; }
            set
            {
                _printerImage = value;
                OnPropertyChanged("PrinterImage");
            }
        }

        public bool IsDefault
        {
            get { return _isDefault; }
            set
            {
                _isDefault = value;
                OnPropertyChanged("IsDefault");
            }
        }

        public bool IsConnected
        {
            get { return Printer != null && Printer.IsConnected; }
        }

        /// <summary>
        /// A placeholder printer is not installed; a descriptor without a suite printer stands for
        /// an installed office printer.
        /// </summary>
        public bool IsInstalled
        {
            get { return Printer == null || !Printer.IsDummy; }
        }

        public IGenericPrinter<IConsumable> Printer
        {
            get { return _printer; }
            set
            {
                _printer = value;
                OnPropertyChanged("Printer");
            }
        }

        /// <summary>
        /// A new image on every read, so a binding refreshed by PropertyChanged shows the current
        /// state.
        /// </summary>
        public ImageSource PrinterConnected
        {
            get
            {
                var image = new BitmapImage();
                image.BeginInit();
                image.UriSource = GetUriSource(IsConnected ? STATUS_CONNECTED_ICON : STATUS_DISCONNECTED_ICON);
                image.EndInit();
                return image;
            }
        }

        public abstract BitmapImage PrinterIcon { get; }

        /// <summary>
        /// For example "/Resources/Images/printer.ico" gives
        /// "pack://application:,,,/DYMO.Rhino.Common;component/Resources/Images/printer.ico".
        /// </summary>
        public Uri GetUriSource(string imagePath)
        {
            return new Uri(ASSEMBLY_PACK_URI + imagePath, UriKind.Absolute);
        }

        public abstract int PrinterIndex { get; }

        #endregion
    }
}
