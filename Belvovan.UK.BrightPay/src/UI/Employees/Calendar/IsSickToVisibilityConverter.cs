/*
 * Turns the first bound value into a Visibility: true shows the element, and false hides it with
 * Hidden, so it still takes up its layout space. An unset first value yields null. Other values in
 * the array are never read.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Belvovan.UK.BrightPay.UI.Employees.Calendar
{
    public class IsSickToVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values[0] == DependencyProperty.UnsetValue)
                return null;

            return values[0] != DependencyProperty.UnsetValue && (bool)values[0]
                ? Visibility.Visible : Visibility.Hidden;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
