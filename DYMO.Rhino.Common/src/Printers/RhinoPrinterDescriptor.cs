using DYMO.DLS.Runtime;
using DYMO.Printer.Communication.Base;
using DYMO.Printer.Communication.Base.Enums;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DYMO.Rhino.Common.Printers
{
  /// <summary>
  /// Our model for the printer
  ///  in order to better present printer info to the user
  /// </summary>
  public class RhinoPrinterDescriptor : BasePrinterDescriptor
  {

    #region constants

    private const string BLACK_BATTERY_ICON = "/Resources/Images/icon_USBconnectedPrinter";
    private const string STATUS_PNG_EXT = ".png";
    private const string RHINO6000 = "/Resources/Images/rhino6000.png";
    #endregion constants

    /// <summary>
    /// constructor 
    /// </summary>
    public RhinoPrinterDescriptor(IGenericPrinter<IConsumable> printer)
    {
      Initialize(printer);

      // Subscribed for the descriptor's lifetime; any event refreshes only for a "RHINO 6000"
      // driver.
      EventAggregator.GetEvent<PrinterChangedEvent>().Subscribe(
        PrinterChanged);

      EventAggregator.GetEvent<PrePrinterConnectedEvent>().Subscribe(
        PrinterChanged);

      EventAggregator.GetEvent<PrinterDisconnectedEvent>().Subscribe(
        PrinterChanged);
               
    }
   
    /// <summary>
    /// Returns the icon to display for the current status
    /// </summary>
    public override BitmapImage PrinterIcon
    {
      get {
        BitmapImage image = new BitmapImage();
        image.BeginInit();
        image.UriSource = GetUriSource(RHINO6000);
        image.EndInit();

        return image;
      }
    }

    public override int PrinterIndex
    {
      get { return 2; }
    }

    /// <summary>
    /// Reports no body present when the printer lacks a communication library.
    /// </summary>
    private EChargingStatus ChargingStatus
    {
      get
      {
        EChargingStatus status = EChargingStatus.NA;
        IPrinterCommunication commPrinter = Printer as IPrinterCommunication;
        if (commPrinter != null && commPrinter.CommunicationLibrary != null)
          status = commPrinter.CommunicationLibrary.ChargingStatus;

        return status;
      }
    }

    /// <summary>
    /// Convenience property for determining if a printer is device is charging.
    /// </summary>
    public bool IsCharging
    {
      // A disconnected printer always reads as not charging, whatever the last status.
      get 
      {
        bool charging = false;
        if (IsConnected)
          charging = ChargingStatus == EChargingStatus.Charging;

        return charging;
      }
    }

    public ImageSource BatteryStatusIcon
    {
      get
      {
        BitmapImage image = new BitmapImage();
        image.BeginInit();
        
        // Charge level is not shown; any connected printer gets the same icon, e.g.
        // "/Resources/Images/icon_USBconnectedPrinter" + ".png".
        if (IsConnected)
          image.UriSource = GetUriSource(GetBatteryChargeIcon());
        else
          image.UriSource = GetUriSource("/Resources/Images/StatusDisconnected.png");

        image.EndInit();
        
        return image;
      }
    }
    
    /// <summary>
    /// Updates the printer battery charge and status
    /// </summary>
    public void UpdateBatteryStatus()
    {
      OnPropertyChanged("BatteryStatusIcon");
      OnPropertyChanged("IsCharging");
      OnPropertyChanged("IsConnected");
      OnPropertyChanged("PrinterConnected");
    }

    /// <summary>
    /// Reteive the battery charge Icon for the 6000 battery
    /// </summary>
    private string GetBatteryChargeIcon()
    {
      StringBuilder icon = new StringBuilder();
      icon.Append(BLACK_BATTERY_ICON);
      icon.Append(STATUS_PNG_EXT);

      return icon.ToString();
    }

    /// <summary>
    /// respond to printing connction/disconnection event
    /// </summary>
    void PrinterChanged(IGenericPrinter<IConsumable> printer)
    { 
      if (printer.DriverName == "RHINO 6000")
      {
        UpdateBatteryStatus();
       
      }
    }
  }
}
