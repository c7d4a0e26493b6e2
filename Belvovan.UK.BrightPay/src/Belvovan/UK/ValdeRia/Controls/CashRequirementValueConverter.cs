/*
 * Shows the payslip count from a multi-binding with thousands separators, or a dash when a value
 * is missing.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Linq;
 
using System.Globalization;

namespace Belvovan.UK.ValdeRia.Controls
{
  public class CashRequirementValueConverter : IMultiValueConverter
	{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      // An unresolved binding gives a dash here instead of a failed cast below.
      if (values.Any(e => e == DependencyProperty.UnsetValue))
      {
        return "-";
      }
      var numberOfPayslips = (int?)values[0];
      var totalValue = (decimal?)values[1];

      if (numberOfPayslips.HasValue)
      {
        // Uses the current thread culture, not the culture argument, so 12345 shows as 12,345
        // under en-GB.
        return numberOfPayslips.Value.ToString("#,0");
      }
      return "-";
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      return null;
    }
	}
}
