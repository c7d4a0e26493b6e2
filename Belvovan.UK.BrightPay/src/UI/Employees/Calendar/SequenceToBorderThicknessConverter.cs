/*
 * Builds a border thickness for one day cell in a run of consecutive days. Top and bottom are
 * always 1.5. Left is 1.5 only when the cell is first, and right only when it is last, so a middle
 * cell gets (0, 1.5, 0, 1.5).
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Belvovan.UK.BrightPay.UI.Employees.Calendar
{
    public class SequenceToBorderThicknessConverter : IMultiValueConverter
    {
        private const double Weight = 1.5;

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // There is no UnsetValue guard, so both slots must already hold bools or the casts
            // throw.
            var isFirst = (bool) values[0];
            var isLast = (bool) values[1];

            // A one-day run with both flags true gets 1.5 on all four sides.
            return new Thickness(isFirst ? Weight : 0, Weight, isLast ? Weight : 0, Weight);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
