/*
 * Converts a Movement value into a vertical scale factor for bindings: -1.0 for Recoup, which
 * mirrors the bound element vertically, and 1.0 for everything else.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using Belvovan.IE.BrightPay.Data;

namespace Belvovan.IE.BrightPay.UI.Payroll
{
    class MovementToScaleYConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or non-Movement input falls through to 1.0.
            return value != null && value is Movement && (Movement)value == Movement.Recoup ? -1.0 : 1.0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
