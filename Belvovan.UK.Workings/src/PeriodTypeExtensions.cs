/*
 * Turns a pay frequency into its display word, optionally in lower case.
 */
using System;

namespace Belvovan.UK.Workings {
    public static class PeriodTypeExtensions {
        /// <summary>
        /// An integer cast to PeriodType outside the six members stays "Period". These labels
        /// repeat the enum's Description texts, so a wording change belongs in both places.
        /// Example: FourWeek with toLower gives "4-week".
        /// </summary>
        public static string AsString(this PeriodType value, bool toLower = false) {
            string result = "Period";
            switch(value) {
                case PeriodType.Week: {
                    result = "Week";
                    break;
                }
                case PeriodType.Fortnight:  {
                    result = "Fortnight";
                    break;
                }
                case PeriodType.FourWeek: {
                    result = "4-Week";
                    break;
                }
                case PeriodType.Month: {
                    result = "Month";
                    break;
                }
                case PeriodType.Quarter: {
                    result = "Quarter";
                    break;
                }
                case PeriodType.TwelveMonth: {
                    result = "Year";
                    break;
                }
            }
            if(toLower) {
                // ToLower uses the current culture.
                return result.ToLower();
            } else {
                return result;
            }
        }
    }
}
