/*
 * Turns four flags from a multi-binding (show totals, averages, minimums, maximums) into a
 * capitalised English list of the chosen aggregates, joined by commas and a final "and". It
 * returns null when no flag is set or any binding is unset; for example, totals, averages and
 * maximums give "Total, average and maximum".
 */
using System;
using System.Windows;
using System.Linq;
using System.Globalization;
using System.Windows.Data;

namespace Belvovan.IE.BrightPay.UI.Analysis
{
    class PayslipReportAggregateConverter : IMultiValueConverter
    {
        public object Convert(Object[] values, Type targetType, Object parameter, CultureInfo culture)
        {
            // A binding that has not resolved yet passes UnsetValue, and returning null here
            // avoids casting it to Boolean below.
            if (values is null || values.Contains(DependencyProperty.UnsetValue))
                return null;

            var showTotals = (Boolean)values[0];
            var showAverages = (Boolean)values[1];
            var showMinimums = (Boolean)values[2];
            var showMaximums = (Boolean)values[3];

            var displayText = string.Empty;

            if (showTotals) { displayText = "total"; }
            // Each later flag picks its separator by whether another item still follows: a comma
            // if so, " and " if it is last. Totals and averages alone give "total and average".
            if (showAverages) { if (displayText.Length > 0) displayText += showMinimums || showMaximums ? ", " : " and "; displayText += "average"; }
            if (showMinimums) { if (displayText.Length > 0) displayText += showMaximums ? ", " : " and "; displayText += "minimum"; }
            if (showMaximums) { if (displayText.Length > 0) displayText += " and "; displayText += "maximum"; }

            return displayText.Length > 0 ? displayText.Substring(0, 1).ToUpper() + displayText.Substring(1) : null;
        }

        public Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
