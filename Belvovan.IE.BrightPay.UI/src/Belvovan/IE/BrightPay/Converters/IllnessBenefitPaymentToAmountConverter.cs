/*
 * Picks between a decimal amount and zero based on a bool flag, for WPF bindings that pass two
 * values. The value goes to the UI only; `ConvertBack` returns null, so no value flows back to the
 * sources.
 */
using System;
using System.Windows.Data;

namespace Belvovan.IE.BrightPay.Converters
{
    internal class IllnessBenefitPaymentToAmountConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A wrong value count, or non-bool or non-decimal values, give zero.
            if (values == null || values.Length != 2 || !(values[0] is bool) || !(values[1] is decimal))
            {
                return 0m;
            }
 
            var isLiable    = (bool) values[0];
            var amount      = (decimal) values[1];
            
            // A true flag passes the amount through unchanged, so (true, 12.50m) gives 12.50m and
            // (false, 12.50m) gives 0m.
            return isLiable ? amount : 0m;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
