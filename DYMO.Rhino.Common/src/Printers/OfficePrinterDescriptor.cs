using DYMO.Rhino.Common.Interfaces;
using System.Windows.Media.Imaging;

namespace DYMO.Rhino.Common.Printers
{
  /// <summary>
  /// Describes an office printer for display; its status text is fetched on demand by printer name.
  /// </summary>
  public class OfficePrinterDescriptor  : BasePrinterDescriptor, IOfficePrinterDescriptor
  {
              
    private const string OFFICEPRINTER_ICON = "/Resources/Images/printer.ico";

    /// <summary>
    /// constructor 
    /// </summary>
    public OfficePrinterDescriptor(IOfficePrinterDescriptor printer)
    {
      // Copies another descriptor's fields, sharing the same underlying printer.
      Initialize(printer.Printer);
      PrinterName = printer.PrinterName;
      PrinterHeaderFirstLine = printer.PrinterHeaderFirstLine;
      Model = printer.Model;
      PrinterImage = printer.PrinterImage;
      IsDefault = printer.IsDefault;
      PrinterHeaderSecondLine = printer.PrinterHeaderSecondLine;
    }

    /// <summary>
    /// constructor 
    /// </summary>
    public OfficePrinterDescriptor(string printerName, string status,string statusDESC, string displayName, BitmapImage printerImage, bool isDefault)
    {
      PrinterName = printerName;
      PrinterHeaderFirstLine = status;
      Model = displayName;
      PrinterImage = printerImage;
      IsDefault = isDefault;
      PrinterHeaderSecondLine = statusDESC;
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
        image.UriSource = GetUriSource(OFFICEPRINTER_ICON);
        image.EndInit();

        return image;
      }
    }

    /// <summary>
    /// zero-based index for determining which type of printer to display
    /// </summary>
    public override int PrinterIndex
    {
      // Fixed slot 3 selects the office printer presentation.
      get 
      {
        return 3;
      }
    }
    
     /// <summary>
    /// Updates the printer status for office printer
    /// </summary>
    public  void UpdateOfficePrinterStatus()
    {
      // Overwrites the first header line with current status; refreshes nothing else.
      string officePrinterStatus = "";
      officePrinterStatus = HelperClasses.OfficePrinterHelper.FetchOfficePrinterStatus(PrinterName);
      PrinterHeaderFirstLine = officePrinterStatus;
    }
  }
}
