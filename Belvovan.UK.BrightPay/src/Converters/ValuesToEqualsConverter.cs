using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Belvovan.UK.BrightPay.Converters
{
    /// <summary>
    /// Whether all the bound values are the same (e.g. a timeline button's period and the period
    /// shown), so a timeline button is checked while its item is the one shown.
    /// </summary>
    public class ValuesToEqualsConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values.All(e => Equals(e, values[0]));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return targetTypes.Select(e => Binding.DoNothing).ToArray();
        }
    }
}
