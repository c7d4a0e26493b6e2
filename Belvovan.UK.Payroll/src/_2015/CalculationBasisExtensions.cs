namespace Belvovan.UK.Payroll._2015
{
    using System;

    /// <summary>
    /// Exteions to the <see cref="CalculationBasis" /> enumerator.
    /// </summary>
    public static class CalculationBasisExtensions
    {
        /// <summary>
        /// Converts the value to its <see cref="string" /> representation.
        /// </summary>
        /// <param name="value">The <see cref="CalculationBasis" /> to convert.</param>
        /// <returns>A string representation of the value.</returns>
        public static string AsString(this CalculationBasis value, bool toLower = false)
        {
            string result;
            // Only Cumulative is named explicitly; PeriodOne and any other value share the
            // "Week/Month 1" label.
            switch (value)
            {
                case CalculationBasis.Cumulative:
                    result = "Cumulative";
                    break;
                case CalculationBasis.PeriodOne:
                default:
                    result = "Week/Month 1";
                    break;
            }

            // Lowering uses the current culture, matching the period type labels.
            return toLower ? result.ToLower() : result;
        }
    }
}
