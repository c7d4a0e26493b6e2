using System;
using System.Linq;
using Belvovan.IE.Workings;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class PeriodType
    {
        /// <summary>
        /// Adds the periods of the payroll year this type lacks. The first ends on
        /// FirstWeeklyPeriodEndDate (weekly basis) or by FirstMonthlyPeriodEndDateRule in
        /// FirstMonthlyPeriodEndDateMonth/Year (monthly basis); each further one ends Length weeks or
        /// months later, and each starts the day after the one before it ends. Periods follow while
        /// their pay date falls in the payroll year, so a year with 53 weekly pay dates gets week 53.
        /// </summary>
        public void CreatePeriods(Entities context)
        {
            if (EntityState == System.Data.Entity.EntityState.Detached)
            {
                context.PeriodTypes.AddObject(this);
            }

            DateTime GetEndDate(int number)
            {
                if (PeriodTypeBasis == PeriodTypeBasis.Monthly)
                {
                    var month = DateTimeUtilities.Utc(FirstMonthlyPeriodEndDateYear.Value, FirstMonthlyPeriodEndDateMonth.Value, 1).AddMonths((number - 1) * Length);
                    return FirstMonthlyPeriodEndDateRule.Value.ApplyTo(month);
                }
                return FirstWeeklyPeriodEndDate.Value.AddDays(7 * Length * (number - 1));
            }

            for (var number = 1; PayDateOffsetRule.GetPayDate(GetEndDate(number), PayDateOffsetNumber) < Constants.StartOfFollowingPayrollCalendar; number++)
            {
                if (Periods.Any(e => e.Number == number))
                {
                    continue;
                }

                Periods.Add(new Period
                {
                    Number = number,
                    StartDate = GetEndDate(number - 1).AddDays(1),
                    EndDate = GetEndDate(number)
                });
            }
        }
    }

    public static class MonthlyPeriodEndDateRuleExtensions
    {
        /// <summary>
        /// The day the rule picks in the month of the given date (see the numbering on
        /// MonthlyPeriodEndDateRule): the first or nth from last day, the first or nth from last
        /// weekday (Monday to Friday), a fixed day, or the first to fourth or last of a week day.
        /// </summary>
        public static DateTime ApplyTo(this MonthlyPeriodEndDateRule rule, DateTime month)
        {
            var value = (int)rule;
            var first = DateTimeUtilities.Utc(month.Year, month.Month, 1);
            var last = first.AddMonths(1).AddDays(-1);

            bool IsWeekday(DateTime date) => date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday;

            DateTime Step(DateTime date, int step, int count, Func<DateTime, bool> isCounted)
            {
                while (!isCounted(date)) date = date.AddDays(step);
                for (var i = 0; i < count; i++)
                {
                    date = date.AddDays(step);
                    while (!isCounted(date)) date = date.AddDays(step);
                }
                return date;
            }

            if (value == 10)
                return first;
            if (value >= 20 && value < 30)
                return last.AddDays(-(value - 20));
            if (value == 30)
                return Step(first, 1, 0, IsWeekday);
            if (value >= 40 && value < 50)
                return Step(last, -1, value - 40, IsWeekday);
            if (value >= 50 && value < 80)
                return first.AddDays(value - 50);

            // From 80, twenty to a week day from Monday: +0 to +3 the first to fourth, +10 the last.
            var dayOfWeek = (DayOfWeek)(((value - 80) / 20 + 1) % 7);
            var offset = (value - 80) % 20;
            return offset >= 10
                ? Step(last, -1, offset - 10, e => e.DayOfWeek == dayOfWeek)
                : Step(first, 1, offset, e => e.DayOfWeek == dayOfWeek);
        }
    }
}
