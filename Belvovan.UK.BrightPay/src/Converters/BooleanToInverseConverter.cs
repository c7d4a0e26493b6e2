using System;
using System.Globalization;
using System.Windows.Data;

namespace Belvovan.UK.BrightPay.Converters
{
    /// <summary>
    /// The opposite of a boolean (e.g. read-only while a payslip is not open), both ways; a null
    /// (an unanswered question) stays null.
    /// </summary>
    public class BooleanToInverseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool isTrue ? !isTrue : (object) null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool isTrue ? !isTrue : (object) null;
        }
    }
}
