using System;
using System.Windows.Data;

namespace Belvovan.IE.BrightPay.Converters
{
    internal class IllnessBenefitPaymentToAmountConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A wrong value count gives zero, but non-bool or non-decimal values make the casts
            // throw.
            if (values == null || values.Length != 2)
            {
                return 0m;
            }
 
            var isLiable    = (bool) values[0];
            var amount      = (decimal) values[1];
            
            // The amount is shown only when it is liable; otherwise zero.
            return isLiable ? amount : 0m;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
