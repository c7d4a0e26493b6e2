using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Belvovan.Windows.Converters
{
    /// <summary>
    /// Turns a value into an element from the XAML that <see cref="GetXaml"/> writes for it; the
    /// element's bindings run against the value. No XAML gives no element.
    /// </summary>
    public abstract class StringToUIElementConverter : IValueConverter
    {
        public abstract string GetXaml(object obj);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string xaml = GetXaml(value);
            if (string.IsNullOrEmpty(xaml))
                return null;
            var element = (FrameworkElement)XamlReader.Parse(xaml);
            element.DataContext = value;
            return element;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
