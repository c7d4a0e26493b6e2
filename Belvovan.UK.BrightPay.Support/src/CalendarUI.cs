using System;
using System.Collections.Generic;
using Belvovan.UK.Workings;
using Belvovan.UK.BrightPay.Data;


namespace Belvovan.UK.BrightPay.Support
{
    public class CalendarUI
    {
        #region Public Methods
        /// <summary>
        /// Return the month names for the payroll year using the specified display format.
        /// </summary>
        /// <param name="format">A valid DateTime.ToString()  format string (defaults to "MMMM").</param>
        /// <returns>Ordered collection of 12 month names for the payroll year.</returns>
        public static List<string> PayrollCalendarMonthNames(string format = "MMMM")
        {
            // The year's first month comes from Constants.StartOfPayrollCalendar, so the list
            // starts there rather than at January.
            return CalendarYearMonthNames(Constants.StartOfPayrollCalendar, format);
        }

        /// <summary>
        /// Returns the month names for the calndar year starting on the specified date using the specified display format.
        /// </summary>
        /// <param name="format">A valid DateTime.ToString()  format string (defaults to "MMMM").</param>
        /// <returns>Ordered collection of 12 month names for the calendar year.</returns>
        public static List<string> CalendarYearMonthNames(DateTime date, string format = "MMMM")
        {
            List<string> monthNames = new List<string>();

            // Always yields exactly 12 names, one per month; a format with day or time parts
            // repeats the same day and time each month.
            for (int i = 0; i < 12; i++)
            {
                monthNames.Add(date.ToString(format));
                // AddMonths clamps to the month's last day, so a 31st start becomes the 28th or
                // 29th after February and stays there; month names are unaffected.
                date = date.AddMonths(1);
            }

            return monthNames;
        }
        #endregion
    }
}
