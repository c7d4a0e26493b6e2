namespace Belvovan.UK.Payroll._2016
{
    using System;

    /// <summary>
    /// Exteions to the <see cref="PeriodType" /> enumerator.
    /// </summary>
    public static class PeriodTypeExtensions
    {
        /// <summary>
        /// Converts the value to its <see cref="string" /> representation.
        /// </summary>
        /// <param name="value">The <see cref="PeriodType" /> to convert.</param>
        /// <returns>A string representation of the value.</returns>
        public static string AsString(this PeriodType value, bool toLower = false)
        {
            string result;
            // Any value not listed here, including one added to the enum later, falls back to the
            // generic label "Period" rather than throwing.
            switch (value)
            {
                case PeriodType.Week:
                    result = "Week";
                    break;
                case PeriodType.Fortnight:
                    result = "Fortnight";
                    break;
                case PeriodType.FourWeek:
                    result = "4-Week";
                    break;
                case PeriodType.Month:
                    result = "Month";
                    break;
                case PeriodType.Quarter:
                    result = "Quarter";
                    break;
                case PeriodType.TwelveMonth:
                    result = "Year";
                    break;
                default:
                    result = "Period";
                    break;
            }

            // ToLower uses the current culture, so the lowered label can differ under a culture
            // with special casing rules.
            return toLower ? result.ToLower() : result;
        }
    }
}
