using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Belvovan.IE.BrightContracts.UI.Converters
{
    /// <summary>
    /// Shows a screen of the main window while the window's path is the one the parameter names.
    /// </summary>
    public class PathToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Equals(value as string, parameter as string, StringComparison.OrdinalIgnoreCase) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
