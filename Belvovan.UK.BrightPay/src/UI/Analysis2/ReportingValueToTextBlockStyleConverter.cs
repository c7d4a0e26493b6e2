/*
 * Picks the TextBlock style for a report cell from the runtime type of its value, using styles
 * supplied through the three properties. Decimal and int values get their own styles, and anything
 * else gets TextStyle.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Belvovan.UK.BrightPay.UI.Analysis2
{
    public class ReportingValueToTextBlockStyleConverter : IValueConverter
    {
        public Style DecimalStyle { get; set; }
        public Style Int32Style { get; set; }
        public Style TextStyle { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or unset values get no style, so the TextBlock keeps its default.
            if (value == null || value == DependencyProperty.UnsetValue)
                return null;
            Type type = value.GetType();
            // The type tests need an exact match, so long, double and DateTime values all fall
            // through to TextStyle.
            if (type == typeof(decimal))
                return DecimalStyle;
            if (type == typeof(int))
                return Int32Style;
            return TextStyle;
        }

        /// <summary>
        /// One-way only; a style is never converted back to a value.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
