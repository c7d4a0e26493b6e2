/*
 * WPF value converter that returns -1 when the value is a boxed long equal to 3 and 1 for anything
 * else, null included; ConvertBack always returns null.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Payroll
{
    internal class MovementIdToScaleYConverter : IValueConverter
    {
        #region Public Methods

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value != null && value is long && (long)value == 3L ? -1 : 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
