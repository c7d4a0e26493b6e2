using System;
using System.Globalization;
using System.Windows.Data;

namespace Belvovan.Windows.Converters
{
    /// <summary>
    /// True when the value equals the converter parameter (e.g. to enable an element only for one
    /// state); a null parameter matches a null value.
    /// </summary>
    public class ValueToEqualsParameterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Equals(value, parameter) || (value != null && parameter is string text && string.Equals(value.ToString(), text));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// The opposite of <see cref="ValueToEqualsParameterConverter"/>; e.g. with no parameter, true
    /// for any value but null.
    /// </summary>
    public class ValueToNotEqualsParameterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)new ValueToEqualsParameterConverter().Convert(value, targetType, parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
