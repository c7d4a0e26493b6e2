/*
 * Turns a PeriodType into a display label. Any value other than Week, Fortnight or FourWeek is
 * labelled "Month", and toLower gives forms such as "4-week".
 */
using System;

namespace Belvovan.IE.Payroll._2014
{
    public static class PeriodTypeExtensions
    {
        public static string AsString(this PeriodType value, bool toLower = false)
        {
            var text = value == PeriodType.Week ? "Week" : value == PeriodType.Fortnight ? "Fortnight" : value == PeriodType.FourWeek ? "4-Week" : "Month";

            return toLower ? text.ToLower() : text;
        }
    }
}
