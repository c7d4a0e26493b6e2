using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Belvovan.UK.BrightContracts.UI
{
    /// <summary>
    /// Shows an option's depth in the sections definition: its indent in pixels becomes its left margin.
    /// </summary>
    public class IndentToMarginConverter : IValueConverter
    {
        public static readonly IndentToMarginConverter Instance = new IndentToMarginConverter();
        public static readonly BooleanToVisibilityConverter BooleanToVisibility = new BooleanToVisibilityConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new Thickness(value is int ? (int) value : 0, 0, 0, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
