/*
 * Shows the difference between two decimal payslip values as a pound amount for preview bindings,
 * with "-" for unusable input and "–" when the difference is zero.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips
{
    class PreviewValueDifferenceConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Uses "-" when every value is null or any non-null value is not a decimal.
            if (values.All(e => e == null) || values.Any(e => e != null && e.GetType() != typeof(decimal)))
            {
                return "-";
            }

            // Null counts as zero, so (null, 20) gives -20.
            decimal result = (values[0] == null ? 0m : (decimal)values[0]) - (values[1] == null ? 0m : (decimal)values[1]);

            if (result == 0)
            {
                return "–";
            }

            // A boolean `true` parameter prefixes a minus sign, so 120.5 − 20 displays as "-£
            // 100.50".
            string sign = parameter != null && parameter is bool && (bool)parameter ? "-" : "";

            // "N02" formats with the current thread culture, not the `culture` argument.
            return sign + "£ " + result.ToString("N02");
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
