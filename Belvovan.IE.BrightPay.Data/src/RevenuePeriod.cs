/*
 * Models tax periods as a week, month or year, each with a type id, a number and start and end
 * dates that both count as inside the period. Each subclass derives its end date from the start
 * date in its constructor. The setters are protected, so values are fixed once the object is
 * built.
 */
using System;

namespace Belvovan.IE.BrightPay.Data
{
    public abstract class RevenuePeriod
    {
        public abstract string Name { get; }
        public long RevenuePeriodTypeId { get; protected set; }
        public int Number { get; protected set; }
        public DateTime StartDate { get; protected set; }
        public DateTime EndDate { get; protected set; }
    }

    public class RevenueWeek : RevenuePeriod
    {
        public override string Name
        {
            get { return "Tax week"; }
        }

        public RevenueWeek(int number, DateTime startDate)
        {
            RevenuePeriodTypeId = global::Belvovan.IE.BrightPay.Data.RevenuePeriodTypeId.Week;
            Number = number;
            StartDate = startDate;
            // Adding six days, not seven, keeps the end inclusive: a week starting on the 1st ends
            // on the 7th.
            EndDate = StartDate.AddDays(6);
        }
    }

    public class RevenueMonth : RevenuePeriod
    {
        public override string Name
        {
            get { return "Tax month"; }
        }

        public RevenueMonth(int number, DateTime startDate)
        {
            RevenuePeriodTypeId = global::Belvovan.IE.BrightPay.Data.RevenuePeriodTypeId.Month;
            Number = number;
            StartDate = startDate;
            // A month starting on the 15th ends on the 14th of the following month.
            EndDate = StartDate.AddMonths(1).AddDays(-1);
        }
    }

    public class RevenueYear : RevenuePeriod
    {
        public override string Name
        {
            get { return "Tax year"; }
        }

        public RevenueYear(DateTime startDate)
        {
            RevenuePeriodTypeId = global::Belvovan.IE.BrightPay.Data.RevenuePeriodTypeId.Year;
            // A tax year is the only period of its kind, so its number is fixed at 1.
            Number = 1;
            StartDate = startDate;
            EndDate = StartDate.AddYears(1).AddDays(-1);
        }
    }
}
