using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using System;
using System.Reflection;
using System.Windows.Media.Imaging;

namespace DYMO.Rhino.Common.Printers
{
  /// <summary>
  /// Describes a roll label printer; headers drop the "DYMO " prefix, e.g. "DYMO LabelWriter 4XL"
  /// becomes "LabelWriter 4XL".
  /// </summary>
  public class RollPrinterDescriptor : BasePrinterDescriptor, IRollPrinterDescriptor
  {
    private const string ROLLPRINTER_ICON = "/Resources/Images/printer_4XL.png";
    /// <summary>
    /// constructor 
    /// </summary>
    public RollPrinterDescriptor(IGenericPrinter<IConsumable> printer)
    {
      Initialize(printer);
      // Connect and disconnect only refresh the PrinterConnected binding.
      EventAggregator.GetEvent<PrinterDisconnectedEvent>().Subscribe(PrinterDisconnectedStatusChangedEvent);
      EventAggregator.GetEvent<PrinterConnectedEvent>().Subscribe(PrinterConnectedStatusChangedEvent);
    }

    public override string PrinterHeaderFirstLine
    {
      get
      {
        // Uninstalled printers have no usable printer name, so the display name is shown.
        if (!IsInstalled)
          return Printer.DisplayName.Replace("DYMO ","");
        else
          return Printer.PrinterName.Replace("DYMO ", "");
        
      }
      
    }
    public override string PrinterHeaderSecondLine
    {
      get
      {
        // Both branches return the display name.
        if (!IsInstalled)
          return Printer.DisplayName.Replace("DYMO ", "");
        else
          return Printer.DisplayName.Replace("DYMO ", "");
      }
    }

    /// <summary>
    /// Returns the icon to display for the current status
    /// </summary>
    public override BitmapImage PrinterIcon
    {
      get
      {
        BitmapImage image = new BitmapImage();
        image.BeginInit();
        // Only the 4XL gets an icon; other models yield an image with no source.
        if (Printer.PrinterModel == "DYMO LabelWriter 4XL")
          image.UriSource = GetUriSource(ROLLPRINTER_ICON);
        image.EndInit();

        return image;
      }
    }

    /// <summary>
    /// zero-based index for determining which type of printer to display
    /// </summary>
    public override int PrinterIndex
    {
      get
      {
            return 0;
      }
    }

    /// <summary>
    /// event handler for printer disconnect event
    /// </summary>
    void PrinterDisconnectedStatusChangedEvent(IGenericPrinter<IConsumable> printer)
    {
      OnPropertyChanged("PrinterConnected");
    }

    /// <summary>
    /// event handler for handling the printer connect event
    /// </summary>
    void PrinterConnectedStatusChangedEvent(IGenericPrinter<IConsumable> printer)
    {
      OnPropertyChanged("PrinterConnected");
    }

  }
}
