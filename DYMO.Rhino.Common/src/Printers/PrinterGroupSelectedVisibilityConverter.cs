/*
 * Multi-binding converter that shows a printer's selection marker only while that printer is in
 * the selected items. It expects values[0] to be the read-only selection and values[1] a
 * BasePrinterDescriptor. If the printer is not selected, or either value has another type, it
 * returns Hidden, which keeps the element's layout space. It is one-way: ConvertBack returns null.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace DYMO.Rhino.Common.Printers
{
      /// <summary>
  /// In order to do multi-selection
  /// </summary>
  [ValueConversion(typeof(XTLPrinterDescriptor), typeof(Visibility))]
  public class PrinterGroupSelectedVisibilityConverter : IMultiValueConverter
  {
    public object Convert(object[] values,
        Type targetType,
        object parameter,
        System.Globalization.CultureInfo culture)
    {
      Visibility visibility = Visibility.Hidden;
      ReadOnlyObservableCollection<Object> selected = values[0] as ReadOnlyObservableCollection<Object>;
      BasePrinterDescriptor pd = values[1] as BasePrinterDescriptor;
      if (selected != null && pd != null)
      {
        if (!selected.Contains(pd))
          return visibility;

        // Visible is returned only when some selected element equals pd by
        // BasePrinterDescriptor.Equals.
        var queryPrinterObjects =
         from prTransPartner in selected
         where (prTransPartner as BasePrinterDescriptor).Equals(pd)
         select prTransPartner as BasePrinterDescriptor;

        if (queryPrinterObjects.FirstOrDefault() != null)
        {
          visibility = Visibility.Visible;
        }
      }

      return visibility;
    }

    public object[] ConvertBack(
        Object values,
        Type[] targetType,
        object parameter,
        System.Globalization.CultureInfo culture)
    {
      return null;
    }
  }

}
