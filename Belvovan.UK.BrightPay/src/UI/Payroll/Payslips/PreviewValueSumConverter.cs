/*
 * Adds up the bound decimal payslip values and shows the total as a pound amount for preview
 * bindings, or "–" when it is zero.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips
{
    class PreviewValueSumConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Null entries and `UnsetValue` entries are skipped, so an unresolved binding adds
            // nothing; with no values left, the sum is 0.
            decimal result = values.Where(value => value != null && !value.Equals(DependencyProperty.UnsetValue)).Sum(value => (decimal)value);

            if (result == 0)
            {
                return "–";
            }

            // A boolean `true` parameter prefixes "-", so 10 plus 5.5 becomes "-£ 15.50".
            string sign = parameter != null && parameter is bool && (bool)parameter ? "-" : "";

            return sign + "£ " + result.ToString("N02");
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
