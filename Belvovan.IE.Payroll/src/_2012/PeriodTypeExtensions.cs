/*
 * Turns a PeriodType into a display label such as "4-Week", lowercased to "4-week" on request.
 */
using System;
using Belvovan.Utilities;

namespace Belvovan.IE.Payroll._2012 {
    public static class PeriodTypeExtensions {
        public static string AsString(this PeriodType value, bool toLower = false) {
            // Any value other than Week, Fortnight or FourWeek falls through to "Month".
            var text = value == PeriodType.Week ? "Week" :
                value == PeriodType.Fortnight ? "Fortnight" :
                value == PeriodType.FourWeek ? "4-Week" : "Month";
            return toLower ? text.ToLower() : text;
        }
    }
}
