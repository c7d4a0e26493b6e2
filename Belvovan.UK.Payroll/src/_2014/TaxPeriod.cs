/*
 * Finds the numbered pay period that contains a given date within the current payroll calendar,
 * for weekly, fortnightly, four-weekly or monthly pay. FromDate counts whole periods forward from
 * the calendar start. It returns a filled TaxPeriod, or null when the date lies outside the
 * calendar.
 */
using System;

namespace Belvovan.UK.Payroll._2014
{
    public class TaxPeriod
    {
        #region " Public Properties "

        public PeriodType PeriodType { get; set; }

        public int Number { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        #endregion

        #region " Public Methods "

        public static TaxPeriod FromDate(
            PeriodType periodType, DateTime date)
        {
            // Drops the time of day, so a date-time late on a boundary day still compares as that
            // day.
            date = new DateTime(
                date.Year, date.Month, date.Day);

            // The calendar start is included and the following start is excluded; dates outside
            // that range give null.
            if (date < Constants.StartOfPayrollCalendar || date >= Constants.StartOfFollowingPayrollCalendar)
            {
                return null;
            }

            var n = 1;
            var s = Constants.StartOfPayrollCalendar;

            if (periodType == PeriodType.Week)
            {
                // A date equal to the next start moves into the next period. For example, a date
                // ten days after the start steps once, giving period 2, which runs from day 7 to
                // day 13.
                while (s.AddDays(7) <= date)
                {
                    n++;
                    s = s.AddDays(7);
                }

                return new TaxPeriod
                {
                    PeriodType = periodType,
                    Number = n,
                    StartDate = s,
                    EndDate = s.AddDays(6)
                };
            }

            if (periodType == PeriodType.Fortnight)
            {
                while (s.AddDays(14) <= date)
                {
                    n++;
                    s = s.AddDays(14);
                }

                return new TaxPeriod
                {
                    PeriodType = periodType,
                    Number = n,
                    StartDate = s,
                    EndDate = s.AddDays(13)
                };
            }

            if (periodType == PeriodType.FourWeek)
            {
                while (s.AddDays(28) <= date)
                {
                    n++;
                    s = s.AddDays(28);
                }

                return new TaxPeriod
                {
                    PeriodType = periodType,
                    Number = n,
                    StartDate = s,
                    EndDate = s.AddDays(27)
                };
            }

            if (periodType == PeriodType.Month)
            {
                while (s.AddMonths(1) <= date)
                {
                    n++;
                    s = s.AddMonths(1);
                }

                // EndDate is the day before the next monthly start.
                return new TaxPeriod
                {
                    PeriodType = periodType,
                    Number = n,
                    StartDate = s,
                    EndDate = s.AddMonths(1).AddDays(-1)
                };
            }

            // Reached only for a value outside the four named members.
            return null;
        }

        #endregion
    }
}
