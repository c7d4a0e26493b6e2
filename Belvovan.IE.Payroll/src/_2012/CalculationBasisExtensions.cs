/*
 * Turns a CalculationBasis into a display label. Any value other than Cumulative or PeriodOne is
 * labelled "Emergency", and toLower gives the lower-case form.
 */
using System;

namespace Belvovan.IE.Payroll._2012
{
    public static class CalculationBasisExtensions
    {
        public static string AsString(this CalculationBasis value, bool toLower = false)
        {
            var text = value == CalculationBasis.Cumulative ? "Cumulative" : value == CalculationBasis.PeriodOne ? "Week/Month 1" : "Emergency";

            return toLower ? text.ToLower() : text;
        }
    }
}
