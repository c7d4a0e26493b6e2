/*
 * Turns a UTC sync timestamp into a local day/month/year and 24-hour time string, shows "(Never)"
 * for anything else, and does not convert back.
 */
using System;
using System.Globalization;
using System.Windows.Data;


namespace Belvovan.BrightPay.Cloud.Wpf.Converters
{
    class SyncDateToShortStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or a boxed value of any other type falls through to the placeholder.
            if (!(value is DateTime utc))
                return "(Never)";

            var dateTime = utc.ToLocalTime();

            return $"{dateTime:dd/MM/yyyy} @ {dateTime:HH:mm}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null; // no support
        }
    }
}
