namespace Belvovan.UK.BrightPay.Converters
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;

    /// <summary>
    /// Converts the selected kind of leave into a label for its number of days.
    /// </summary>
    public class DayToNumberOfDaysLabelConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        /// <summary>
        /// Converts the selected kind of leave into a label for its number of days
        /// </summary>
        /// <param name="values">The values to convert.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The object.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // required input is:
            // 0 - a value indicating if the user is selecting annual leave
            // 1 - a value indicating if the user is selecting an absence
            // 2 - a value indicating if the user is selecting unpaid leave
            // 3 - a value indicating if the user is selecting strike

            if (values == null || values.Length != 4 || values.Any(e => !(e is bool)))
            {
                return null;
            }

            string value;

            // The first true flag wins, in the order annual, absence, unpaid, strike. "Leave days"
            // is the fallback when none is set.
            if ((bool)values[0])
            {
                value = "Annual leave days";
            }
            else if ((bool)values[1])
            {
                value = "Days of absence";
            }
            else if ((bool)values[2])
            {
                value = "Unpaid leave days";
            }
            else if ((bool)values[3])
            {
                value = "Days on strike";
            }
            else
            {
                value = "Leave days";
            }

            // Any non-null converter parameter, whatever its value, switches to lower case, for
            // example "days on strike" for use inside a sentence. ToLower uses the current
            // culture, not the culture argument.
            return parameter != null ? value.ToLower() : value;
        }

        /// <summary>
        /// Invoked when an element has to convert a value back to source.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetTypes">The target type to convert to.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture information.</param>
        /// <returns>Null</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // The converter is one-way, so nothing is written back to the sources.
            return null;
        }

        #endregion
    }
}
