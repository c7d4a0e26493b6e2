using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using Belvovan.UK.Workings;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The payment schedule of a pay frequency: where its first period ends (a date for weekly
    /// periods; a rule in a month for monthly ones), and the rule (with its number of days) that
    /// gives each period's pay date from its end date. The periods of the year follow from it.
    /// </summary>
    public partial class PeriodType
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? FirstWeeklyPeriodEndDate
        {
            get { return _FirstWeeklyPeriodEndDate; }
            set { SetScheduleValue(ref _FirstWeeklyPeriodEndDate, value, nameof(FirstWeeklyPeriodEndDate)); }
        }
        private DateTime? _FirstWeeklyPeriodEndDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public MonthlyPeriodEndDateRule? FirstMonthlyPeriodEndDateRule
        {
            get { return _FirstMonthlyPeriodEndDateRule; }
            set { SetScheduleValue(ref _FirstMonthlyPeriodEndDateRule, value, nameof(FirstMonthlyPeriodEndDateRule)); }
        }
        private MonthlyPeriodEndDateRule? _FirstMonthlyPeriodEndDateRule;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int FirstMonthlyPeriodEndDateMonth
        {
            get { return _FirstMonthlyPeriodEndDateMonth; }
            set { SetScheduleValue(ref _FirstMonthlyPeriodEndDateMonth, value, nameof(FirstMonthlyPeriodEndDateMonth)); }
        }
        private int _FirstMonthlyPeriodEndDateMonth;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int FirstMonthlyPeriodEndDateYear
        {
            get { return _FirstMonthlyPeriodEndDateYear; }
            set { SetScheduleValue(ref _FirstMonthlyPeriodEndDateYear, value, nameof(FirstMonthlyPeriodEndDateYear)); }
        }
        private int _FirstMonthlyPeriodEndDateYear;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public PayDateOffsetRule PayDateOffsetRule
        {
            get { return _PayDateOffsetRule; }
            set { SetScheduleValue(ref _PayDateOffsetRule, value, nameof(PayDateOffsetRule)); }
        }
        private PayDateOffsetRule _PayDateOffsetRule = PayDateOffsetRule.NoOffset;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int PayDateOffsetNumber
        {
            get { return _PayDateOffsetNumber; }
            set { SetScheduleValue(ref _PayDateOffsetNumber, value, nameof(PayDateOffsetNumber)); }
        }
        private int _PayDateOffsetNumber;

        private void SetScheduleValue<T>(ref T field, T value, string propertyName)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                ReportPropertyChanging(propertyName);
                field = value;
                ReportPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// The calculators' pay frequency (for the tax period dates the periods fall in).
        /// </summary>
        public Belvovan.UK.Workings.PeriodType PayrollPeriodType => ToWorkingsPeriodType();

        /// <summary>
        /// Suggests where the first period ends when the schedule has not been set up: where the
        /// first period of the pay frequency already ends, else at the end of the first tax week
        /// (or weeks) or on the last day of the first month of the tax year, paid on that day.
        /// </summary>
        public void GuessFirstPeriodEndDate(Entities context)
        {
            Period first = Periods.OrderBy(e => e.Number).FirstOrDefault();
            if (FirstWeeklyPeriodEndDate == null)
            {
                FirstWeeklyPeriodEndDate = first?.EndDate ?? Constants.StartOfPayrollCalendar.AddDays(7 * Math.Max(1, Length) - 1);
            }

            if (FirstMonthlyPeriodEndDateMonth == 0 || FirstMonthlyPeriodEndDateYear == 0)
            {
                DateTime month = first?.EndDate ?? Constants.StartOfPayrollCalendar;
                FirstMonthlyPeriodEndDateMonth = month.Month;
                FirstMonthlyPeriodEndDateYear = month.Year;
            }

            if (FirstMonthlyPeriodEndDateRule == null)
            {
                FirstMonthlyPeriodEndDateRule = MonthlyPeriodEndDateRule.Relative_Day_End_0;
            }
        }

        /// <summary>
        /// The end date of the period with the given number by the schedule: Length weeks (or
        /// months) after the one before.
        /// </summary>
        public DateTime GetPeriodEndDate(int number)
        {
            if (Basis == PeriodTypeBasis.Monthly)
            {
                return FirstMonthlyPeriodEndDateRule.Value.ApplyTo(FirstMonthlyPeriodEndDateYear.Utc(FirstMonthlyPeriodEndDateMonth, 1).AddMonths((number - 1) * Length));
            }

            return FirstWeeklyPeriodEndDate.Value.AddDays(7 * Length * (number - 1));
        }

        /// <summary>
        /// The period with the given number: the one the pay frequency has, else a new one made by
        /// the schedule (starting the day after the one before ends), as long as it is paid within
        /// the tax year.
        /// </summary>
        public Period GetOrCreatePeriod(int number)
        {
            Period period = Periods.FirstOrDefault(e => e.Number == number);
            if (period != null || PayDateOffsetRule.GetPayDate(GetPeriodEndDate(number), PayDateOffsetNumber) >= Constants.StartOfFollowingPayrollCalendar)
            {
                return period;
            }

            period = new Period { Number = number, StartDate = GetPeriodEndDate(number - 1).AddDays(1), EndDate = GetPeriodEndDate(number) };
            Periods.Add(period);
            return period;
        }
    }

    /// <summary>
    /// A pay date rule as the schedule offers it, with the group it is listed under.
    /// </summary>
    public class PayDateOffsetRuleOption
    {
        public PayDateOffsetRule Key { get; set; }

        public string Value { get; set; }

        public string Group { get; set; }
    }

    public partial class Entities
    {
        /// <summary>
        /// An employee's payment schedule changed (the payslips scheduled ahead of a period were
        /// put back), so screens listing the employee's payslips read them again.
        /// </summary>
        public event EventHandler<ItemEventArgs<Employee>> EmployeePaymentScheduleChanged;

        internal void OnEmployeePaymentScheduleChanged(Employee employee)
        {
            EmployeePaymentScheduleChanged?.Invoke(this, new ItemEventArgs<Employee>(employee));
        }
    }

    public static class PayDateOffsetRuleExtensions
    {
        /// <summary>
        /// The pay date a rule gives for a period end date, following the numbering of
        /// PayDateOffsetRule: 1-7 plain offsets (number = days or week days), one block of ten per
        /// week day from Monday (10) to Sunday (70) (+0 on or before, +1 on or after, +2 number
        /// before, +3 number after), 100 + n day n of the month, 140-142 the antepenultimate to last
        /// day, and 200 + n the same in the following month.
        /// </summary>
        public static DateTime GetPayDate(this PayDateOffsetRule rule, DateTime periodEndDate, int number)
        {
            int value = (int)rule;
            DateTime date = periodEndDate.Date;
            switch (value)
            {
                case 1:
                    return date;
                case 2:
                    return date.AddDays(-number);
                case 3:
                    return date.AddDays(number);
                case 4:
                case 5:
                    while (IsWeekend(date))
                    {
                        date = date.AddDays(value == 4 ? -1 : 1);
                    }

                    return date;
                case 6:
                case 7:
                    for (int i = 0; i < number;)
                    {
                        date = date.AddDays(value == 6 ? -1 : 1);
                        if (!IsWeekend(date))
                        {
                            i++;
                        }
                    }

                    return date;
            }

            if (value < 80)
            {
                DayOfWeek dayOfWeek = (DayOfWeek)((value / 10) % 7);
                int step = value % 10 == 0 || value % 10 == 2 ? -1 : 1;
                int count = value % 10 < 2 ? 0 : Math.Max(1, number);
                if (count > 0)
                {
                    date = date.AddDays(step);
                }

                for (int i = 0; date.DayOfWeek != dayOfWeek || i < count - 1; date = date.AddDays(step))
                {
                    if (date.DayOfWeek == dayOfWeek)
                    {
                        i++;
                    }
                }

                return date;
            }

            DateTime month = DateTimeUtilities.Utc(date.Year, date.Month, 1).AddMonths(value >= 200 ? 1 : 0);
            int day = value % 100;
            return day >= 40 ? month.AddMonths(1).AddDays(day - 43) : month.AddDays(day - 1);
        }

        private static bool IsWeekend(DateTime date)
        {
            return date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday;
        }

        /// <summary>
        /// The day the rule picks in the month of the given date (see the numbering on
        /// MonthlyPeriodEndDateRule): the first or nth from last day, the first or nth from last
        /// weekday, a fixed day, or (from 80, twenty to a week day from Monday) the first to fourth
        /// (+0 to +3) or the last (+10) of a week day.
        /// </summary>
        public static DateTime ApplyTo(this MonthlyPeriodEndDateRule rule, DateTime month)
        {
            int value = (int)rule;
            DateTime first = DateTimeUtilities.Utc(month.Year, month.Month, 1);
            DateTime last = first.AddMonths(1).AddDays(-1);
            if (value == 10)
            {
                return first;
            }

            if (value < 30)
            {
                return last.AddDays(-(value - 20));
            }

            if (value >= 50 && value < 80)
            {
                return first.AddDays(value - 50);
            }

            Func<DateTime, bool> isCounted = e => !IsWeekend(e);
            int offset = value == 30 ? 0 : value - 40;
            if (value >= 80)
            {
                DayOfWeek dayOfWeek = (DayOfWeek)(((value - 80) / 20 + 1) % 7);
                isCounted = e => e.DayOfWeek == dayOfWeek;
                offset = (value - 80) % 20;
            }

            bool isFromEnd = value >= 40 && (value < 80 || offset >= 10);
            DateTime date = isFromEnd ? last : first;
            for (int i = isFromEnd && value >= 80 ? offset - 10 : offset; !isCounted(date) || i > 0; date = date.AddDays(isFromEnd ? -1 : 1))
            {
                if (isCounted(date))
                {
                    i--;
                }
            }

            return date;
        }
    }
}
