/*
 * Adds the calculation side of P30. Months find their neighbours by start date through Context,
 * totals are summed from the weeks, and Balance runs as a chain: each month adds its AmountDue to
 * the previous month's Balance and subtracts its AmountPaid. CreateP30s rebuilds twelve months and
 * their clipped weeks from the payroll calendar, saves them, and starts the cascade at the
 * earliest month. RecalculateAll only restarts that cascade.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.IE.Workings;
using Belvovan.Utilities;

#endregion

namespace Belvovan.IE.BrightPay.Data
{
    public partial class P30
    {
        private int _PeriodType = 1;

        private P30 _previousP30;
        private P30 _nextP30;

        #region IEntityWithContext Members

        /// <summary>
        /// Needed by the neighbour lookups, CalculateSubmittedAmounts and Delete. The second
        /// constructor sets it.
        /// </summary>
        public Entities Context { get; set; }

        #endregion

        /// <summary>
        /// Looks for the month whose start is exactly one month earlier; a 1 March start finds 1
        /// February. A hit is cached, while a miss is queried again on the next read.
        /// </summary>
        private P30 PreviousP30
        {
            get
            {
                if (_previousP30 == null)
                {
                    DateTime date = PeriodStartDate.AddMonths(-1);
                    _previousP30 = Context.P30s.FirstOrDefault(e => e.PeriodStartDate == date);
                }

                return _previousP30;
            }
        }
        private P30 NextP30
        {
            get
            {
                if (_nextP30 == null)
                {
                    DateTime date = PeriodStartDate.AddMonths(1);
                    _nextP30 = Context.P30s.FirstOrDefault(e => e.PeriodStartDate == date);
                }

                return _nextP30;
            }
        }

        /// <summary>
        /// Returns a new list sorted by start date, so adding to it does not add to Weeks.
        /// </summary>
        public List<P30Week> OrderedWeeks
        {
            get { return Weeks.OrderBy(e => e.PeriodStartDate).ToList(); }
        }

        public decimal SubmittedPaye { get; set; }
        public decimal SubmittedUsc { get; set; }
        public decimal SubmittedPrsi { get; set; }
        public decimal SubmittedLpt { get; set; }

        internal DateTime LastCalculated { get; set; }

        public P30() : base() { }
        public P30(Entities context) : this()
        {
            Context = context;
        }

        /// <summary>
        /// Refreshes the weeks, sums them into this period, then updates Balance. With the flag
        /// set, the whole chain of later months is recalculated; without it, only the later months'
        /// Balances are refreshed. That is enough when just this month's totals moved, because a
        /// later balance depends only on the one before it.
        /// </summary>
        public void Calculate(bool calculateNextP30 = false)
        {
            // Weeks are refreshed first so the sums below read their current figures.
            foreach (var p30Week in Weeks)
            {
                p30Week.Calculate();
            }

            Paye = Weeks.Sum(e => e.Paye);
            Usc = Weeks.Sum(e => e.Usc);
            Prsi = Weeks.Sum(e => e.Prsi);
            Lpt = Weeks.Sum(e => e.Lpt);
            AmountDue = Weeks.Sum(e => e.AmountDue);

            LastCalculated = DateTime.UtcNow;
            // Called without its flag because the block below decides how far later months are
            // refreshed.
            CalculateBalance();

            var nextP30 = NextP30;
            if (nextP30 != null)
            {
                if(calculateNextP30)
                    nextP30.Calculate(true);

                else
                    nextP30.CalculateBalance(true);
            }                
        }

        internal void CalculateBalance(bool calculateNextP30Balance = false)
        {
            var prevP30 = PreviousP30;
            Balance = (prevP30 != null ? prevP30.Balance : 0) + AmountDue - AmountPaid;

            if(calculateNextP30Balance)
            {
                var nextP30 = NextP30;
                if (nextP30 != null)
                    nextP30.CalculateBalance(true);
            }
        }
        /// <summary>
        /// Takes payslips with status Accepted or CorrectionNotSent whose pay date falls in this
        /// period. For each one it adds the amounts from the latest sent association that also has
        /// an accepted date. A payslip with no such association adds nothing.
        /// </summary>
        internal void CalculateSubmittedAmounts()
        {
            var payslipIDs = Context.Payslips
                .Where(e =>
                    (e.PsrStatus == PsrStatus.Accepted || e.PsrStatus == PsrStatus.CorrectionNotSent) &&
                    e.PayDate.HasValue && e.PayDate >= PeriodStartDate && e.PayDate <= PeriodEndDate
                ).Select(e => e.Id).ToList();

            decimal paye = 0;
            decimal usc = 0;
            decimal prsi = 0;
            decimal lpt = 0;

            foreach(var payslipId in payslipIDs)
            {
                // This runs one query per payslip. Ordering by DateSent descending makes
                // FirstOrDefault return the latest submission.
                var psrAssoc = Context.PsrPayslipAssociations
                    .Where(e => e.PayslipId == payslipId && e.DateSent.HasValue && e.DateAccepted.HasValue)
                    .OrderByDescending(e => e.DateSent)
                    .FirstOrDefault();

                if (psrAssoc != null)
                {
                    paye += psrAssoc.Paye;
                    usc += psrAssoc.Usc;
                    prsi += psrAssoc.Prsi;
                    lpt += psrAssoc.Lpt;
                }
            }

            SubmittedPaye = paye;
            SubmittedUsc = usc;
            SubmittedPrsi = prsi;
            SubmittedLpt = lpt;
        }

        public void Delete()
        {
            // Deletes from a copied list so the loop is not enumerating Weeks while entries leave
            // it.
            foreach (var week in Weeks.ToList())
                Context.DeleteObject(week);

            Context.DeleteObject(this);
        }

        #region Static Methods

        /// <summary>
        /// Deletes every existing P30 and its weeks first, so calling it again rebuilds from
        /// scratch instead of adding duplicates.
        /// </summary>
        public static void CreateP30s(Entities context)
        {
            foreach (var p30 in context.P30s.ToList())
                p30.Delete();

            // Starting one day early makes month i run from startDate plus i-1 months plus a day
            // to startDate plus i months. For a calendar starting 1 January, month 2 runs from 1
            // February to 28 or 29 February, because AddMonths clamps to the month's last day.
            var startDate = Constants.StartOfPayrollCalendar.AddDays(-1);
            for (int i = 1; i <= 12; i++)
            {
                var p30 = new P30(context)
                {
                    PeriodStartDate = startDate.AddMonths(i - 1).AddDays(1),
                    PeriodEndDate = startDate.AddMonths(i)
                };

                context.P30s.AddObject(p30);

                // Weeks keep the calendar's seven-day grid; this loop skips forward to the first
                // week whose last day reaches the period start.
                var weekStartDate = Constants.StartOfPayrollCalendar;
                while (weekStartDate.AddDays(6) < p30.PeriodStartDate)
                    weekStartDate = weekStartDate.AddDays(7);

                while (weekStartDate <= p30.PeriodEndDate)
                {
                    // Each week is clipped to the month. With weeks starting 29 January and 26
                    // February, February's first week is 1 to 4 February and its last is 26 to 28
                    // February. The last one is marked IsLast because the next week starts after
                    // the period end.
                    var weekMinDate = DateTimeUtilities.Max(weekStartDate, p30.PeriodStartDate);
                    var weekMaxDate = DateTimeUtilities.Min(weekStartDate.AddDays(6), p30.PeriodEndDate);

                    var p30Week = new P30Week()
                    {
                        PeriodStartDate = weekMinDate,
                        PeriodEndDate = weekMaxDate,
                        IsLast = weekStartDate.AddDays(7) > p30.PeriodEndDate,
                        P30 = p30
                    };

                    // add all the payslips in the week too
                    foreach (var payslip in context.Payslips.Where(e => !e.IsOpen && e.PayDate.HasValue && e.PayDate.Value >= weekMinDate && e.PayDate.Value <= weekMaxDate))
                        p30Week.Payslips.Add(payslip);

                    weekStartDate = weekStartDate.AddDays(7);
                }
            }

            // saving to database p30 and p30Week records so that we get ids we can calculate
            // details for breakdown

            context.SaveChanges();
            // Calculating the earliest month with the flag set cascades through NextP30 to each
            // later month.
            context.P30s.OrderBy(e => e.PeriodEndDate).First().Calculate(true);
        }

        public static void RecalculateAll(Entities context)
        {
            var firstP30 = context.P30s.OrderBy(e => e.PeriodEndDate).FirstOrDefault();
            firstP30?.Calculate(true);
        }

        #endregion

    }
}
