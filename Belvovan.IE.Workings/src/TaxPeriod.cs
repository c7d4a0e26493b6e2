/*
 * Finds which pay period of its payroll year a date falls in. FromDate first settles on the year
 * start: the latest yearly anniversary of Constants.StartOfPayrollCalendar on or before the date.
 * It then steps forward one period at a time, counting from 1, until the next step would pass the
 * date.
 */
using System;

namespace Belvovan.IE.Workings
{
    public class TaxPeriod
    {
        public PeriodType PeriodType { get; set; }
        public int Number { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        #region FromDate

        public static TaxPeriod FromDate(PeriodType periodType, DateTime date)
        {
            var periodNumber = 1;
            var periodStartDate = Constants.StartOfPayrollCalendar;

            // Stepping back while the start is after the date, then forward while the next
            // anniversary is still on or before it, leaves the latest anniversary not after the
            // date, whichever side of the constant the date lies.
            while (periodStartDate > date)
            {
                periodStartDate = periodStartDate.AddYears(-1);
            }

            while (periodStartDate.AddYears(1) <= date)
            {
                periodStartDate = periodStartDate.AddYears(1);
            }

            if (periodType == PeriodType.Week)
            {
                // The count has no cap: a date 364 days after the year start gives week 53,
                // starting on day 364 and ending on day 370.
                while (periodStartDate.AddDays(7) <= date)
                {
                    periodStartDate = periodStartDate.AddDays(7);
                    periodNumber++;
                }
                return new TaxPeriod() { PeriodType = periodType, Number = periodNumber, StartDate = periodStartDate, EndDate = periodStartDate.AddDays(6) };
            }

            if (periodType == PeriodType.Fortnight)
            {
                while (periodStartDate.AddDays(14) <= date)
                {
                    periodStartDate = periodStartDate.AddDays(14);
                    periodNumber++;
                }
                return new TaxPeriod() { PeriodType = periodType, Number = periodNumber, StartDate = periodStartDate, EndDate = periodStartDate.AddDays(13) };
            }

            if (periodType == PeriodType.FourWeek)
            {
                while (periodStartDate.AddDays(28) <= date)
                {
                    periodStartDate = periodStartDate.AddDays(28);
                    periodNumber++;
                }
                return new TaxPeriod() { PeriodType = periodType, Number = periodNumber, StartDate = periodStartDate, EndDate = periodStartDate.AddDays(27) };
            }

            if (periodType == PeriodType.Month)
            {
                while (periodStartDate.AddMonths(1) <= date)
                {
                    periodStartDate = periodStartDate.AddMonths(1);
                    periodNumber++;
                }
                // The end is the day before the next monthly start, so a start on the 1st ends on
                // the last day of that month.
                return new TaxPeriod() { PeriodType = periodType, Number = periodNumber, StartDate = periodStartDate, EndDate = periodStartDate.AddMonths(1).AddDays(-1) };
            }

            // Any period type other than the four handled gives null.
            return null;
        }

        #endregion
    }
}
