/*
 * Gives a display label for each PeriodType, lower-cased on request.
 */
using System;
using System.Linq.Expressions;

namespace Belvovan.UK.Payroll._2014
{
    public static class PeriodTypeExtensions
    {
        public static string AsString(this PeriodType value, bool toLower = false)
        {
            // Any value other than the first three, including undefined casts, falls through to
            // "Month"; FourWeek reads "4-Week".
            var result = value == PeriodType.Week ? "Week"
                            : value == PeriodType.Fortnight ? "Fortnight"
                            : value == PeriodType.FourWeek ? "4-Week"
                            : "Month";

            return toLower ? result.ToLower() : result;
        }
    }
}
