using System;
using System.Globalization;
using System.Windows.Data;

namespace Belvovan.UK.BrightPay.Converters
{
    /// <summary>
    /// A value's text in lower case (e.g. a pay frequency named within a sentence); one way.
    /// </summary>
    public class SourceValueToLowerCaseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString().ToLower(culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
