/*
 * Formats report cell values as display text one way only. Dates get a day-month-year pattern,
 * decimals get two places with group separators, and anything else uses ToString.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Belvovan.UK.BrightPay.UI.Analysis2
{
    public class ReportingValueToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Both null and a binding's unset value show as no text.
            if (value == null || value == DependencyProperty.UnsetValue)
                return null;
            Type type = value.GetType();
            if (type == typeof(DateTime))
                return ((DateTime)value).ToString("dd-MMM-yyyy");
            if (type == typeof(decimal))
                return ((decimal)value).ToString("N02");
            return value.ToString();
        }

        /// <summary>
        /// Conversion is one way only; edits are never written back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
