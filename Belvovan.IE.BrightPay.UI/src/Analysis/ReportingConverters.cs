using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Data.Reporting;

namespace Belvovan.IE.BrightPay.UI.Analysis
{
    /// <summary>
    /// The border of a report row (PayslipReportControl's row templates): an aggregate row (total,
    /// average, minimum, maximum) stands out from the employee and department rows, except in a
    /// report of totals only, which passes a converter parameter.
    /// </summary>
    public class ReportRecordToBorderStyleConverter : IValueConverter
    {
        public Style RecordStyle { get; set; }
        public Style AggregateStyle { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return parameter == null && (value as ReportDataRecord)?.Type == ReportDataRecordType.Aggregate ? AggregateStyle : RecordStyle;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Formats report cells: dates as day-month-year and decimals with group separators and two
    /// places.
    /// </summary>
    public class ReportingValueToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || value == DependencyProperty.UnsetValue)
                return null;
            if (value is DateTime date)
                return date.ToString("dd-MMM-yyyy");
            if (value is decimal amount)
                return amount.ToString("N02");
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Chooses a report cell's TextBlock style from the type of its value: decimal, int, or
    /// anything else.
    /// </summary>
    public class ReportingValueToTextBlockStyleConverter : IValueConverter
    {
        public Style DecimalStyle { get; set; }
        public Style Int32Style { get; set; }
        public Style TextStyle { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || value == DependencyProperty.UnsetValue)
                return null;
            if (value is decimal)
                return DecimalStyle;
            if (value is int)
                return Int32Style;
            return TextStyle;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
