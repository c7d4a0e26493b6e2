/*
 * Works out an average weekly earnings figure for parenting leave in a single pass inside the
 * constructor. The leave type sets the reference week. The latest dated earning on or before that
 * week's last day sets the period end, and the base class derives a start 56 days earlier.
 * Earnings dated after the start and up to the end are collected newest first, and their count is
 * checked against the count expected for the employee's pay frequency to choose a warning. Their
 * total is then averaged over two months or eight weeks, and every result is read through the base
 * class's change-notifying properties.
 */
using System;
using System.Linq;

namespace Belvovan.UK.Workings
{
    /// <summary>
    /// Calculates the Average Weekly Earnings for an <see cref="Employee"/> by automatically
    /// selecting <see cref="EarningsForParentingLeave"/>. A <see cref="AverageWeeklyEarningsWarning"/>
    /// will be produced if there is an unusual calculation.
    /// </summary>
    public sealed class AverageWeeklyEarningsAutoCalculation : AverageWeeklyEarningsCalculation
    {
        /// <summary>
        /// Assigned only in the constructor, and left at its default when the constructor returns
        /// before any warning is chosen.
        /// </summary>
        public AverageWeeklyEarningsWarning Warning { get; }

        public AverageWeeklyEarningsAutoCalculation(IParentingLeave leave)
        {
            // Get QW start date
            switch(leave)
            {
                // Birth-related leave uses its qualifying week and adoption-related leave its
                // matching week, with QualifyingWeekName recording which word applies. A leave
                // matching no case leaves the start date at DateTime's default.
                case IMaternityLeave maternityLeave:
                    QualifyingWeekStartDate = maternityLeave.QualifyingWeek;
                    QualifyingWeekName = "qualifying";
                    break;
                case IPaternityLeave paternityLeave:
                    QualifyingWeekStartDate = paternityLeave.QualifyingWeek;
                    QualifyingWeekName = "qualifying";
                    break;
                case ISharedParentalLeave sharedParentalLeave:
                    QualifyingWeekStartDate = sharedParentalLeave.QualifyingWeek;
                    QualifyingWeekName = "qualifying";
                    break;
                case IAdoptionLeave adoptionLeave:
                    QualifyingWeekStartDate = adoptionLeave.MatchingWeek;
                    QualifyingWeekName = "matching";
                    break;
                case IPaternityLeaveForAdoption paternityLeaveForAdoption:
                    QualifyingWeekStartDate = paternityLeaveForAdoption.MatchingWeek;
                    QualifyingWeekName = "matching";
                    break;
                case ISharedParentalLeaveForAdoption sharedParentalLeaveForAdoption:
                    QualifyingWeekStartDate = sharedParentalLeaveForAdoption.MatchingWeek;
                    QualifyingWeekName = "matching";
                    break;
                case IParentalBereavementLeave parentalBereavementLeave:
                    QualifyingWeekStartDate = parentalBereavementLeave.QualifyingWeek;
                    QualifyingWeekName = "qualifying";
                    break;
                case INeonatalCareLeave neonatalCareLeave:
                    QualifyingWeekStartDate = neonatalCareLeave.QualifyingWeek;
                    QualifyingWeekName = "qualifying";
                    break;
            }

            // Get earnings
            var earningsFromLeave = leave.GetEmployeeEarnings().ToList();

            // With no earnings at all the average is zero and the warning is NoEarnings, while the
            // period dates, Earnings and Formula stay unset.
            if(earningsFromLeave.Count == 0)
            {
                Warning = AverageWeeklyEarningsWarning.NoEarnings;
                AverageWeeklyEarnings = decimal.Zero;
                return;
            }

            // Find the period end date, i.e. latest earning date up to qualifying week end date
            var firstEarning = earningsFromLeave
                .Where(e => e.Date.HasValue && e.Date.Value <= QualifyingWeekEndDate)
                .OrderByDescending(e => e.Date)
                .FirstOrDefault();

            // Null when every earning is undated or later than the qualifying week's end. Setting
            // it also fixes PeriodStartDate, which the base class reads as 56 days earlier, so a
            // period ending on a Friday starts eight Fridays before.
            PeriodEndDate = firstEarning?.Date;

            // Work out the period type
            var periodType = PeriodStartDate == null || PeriodEndDate == null ? default(PeriodType?) : leave.GetEmployeePeriodType(PeriodStartDate.Value, PeriodEndDate.Value);

            // When no period end exists, periodType above is already null, so nothing is
            // collected, no warning is set and the average stays zero.
            if(PeriodEndDate == null)
            {
                return;
            }

            // Get the earnings for the period in descending order so that we use the most recent earnings and cap the rest
            foreach(var earning in earningsFromLeave
                .Where(e => e.Date > PeriodStartDate && e.Date <= PeriodEndDate)
                .OrderByDescending(e => e.Date))
            {
                // The start is exclusive and the end inclusive, so a weekly payment exactly 56
                // days before the end is left out and eight weekly payments fit. Undated earnings
                // fail both lifted comparisons and are dropped.
                Earnings.Add(earning);
            }

            // Weekly, Fortnightly, 4 Weekly and Monthly
            if(periodType == PeriodType.Week || periodType == PeriodType.Fortnight || periodType == PeriodType.FourWeek || periodType == PeriodType.Month)
            {
                // Expected counts are 8 weekly, 4 fortnightly, 2 four-weekly and 2 monthly. An
                // exact match leaves Warning unset, and these branches only warn without changing
                // which earnings are summed.
                if(Earnings.Count == 0) { Warning = AverageWeeklyEarningsWarning.NoEarnings; }

                else if((periodType == PeriodType.Week && Earnings.Count < 8)
                    || (periodType == PeriodType.Fortnight && Earnings.Count < 4)
                    || (periodType == PeriodType.FourWeek && Earnings.Count < 2)
                    || (periodType == PeriodType.Month && Earnings.Count < 2))
                {
                    Warning = AverageWeeklyEarningsWarning.FewerEarningsThanExpected;
                }

                else if((periodType == PeriodType.Week && Earnings.Count > 8)
                    || (periodType == PeriodType.Fortnight && Earnings.Count > 4)
                    || (periodType == PeriodType.FourWeek && Earnings.Count > 2)
                    || (periodType == PeriodType.Month && Earnings.Count > 2))
                {
                    Warning = AverageWeeklyEarningsWarning.MoreEarningsThanExpected;
                }
            }

            else
            {
                // Other period types still go on to the eight-week divisor below.
                Warning = AverageWeeklyEarningsWarning.UnsupportedPeriodType;
            }

            SumOfEarnings = Earnings?.Sum(e => e.Amount) ?? 0;

            // A zero total returns before Formula is set.
            if(SumOfEarnings == decimal.Zero)
            {
                AverageWeeklyEarnings = decimal.Zero;
                return;
            }
            else if(periodType == PeriodType.Month)
            {
                // Two monthly payments are averaged to one month, then scaled to a week by 12/52.
                // For example, a total of 4,000 gives 2,000 × 12/52 ≈ 461.54.
                AverageWeeklyEarnings = (SumOfEarnings / 2) * (12m / 52m); // months within a year divided by 52 weeks within a year
                Formula = "(TOTAL / 2) × (12 / 52)";
            }
            else
            {
                // Eight weeks of earnings, so a total of 3,200 gives 400 a week. Fortnightly and
                // four-weekly totals over the same span use the same divisor.
                AverageWeeklyEarnings = SumOfEarnings / 8;
                Formula = "TOTAL / 8";
            }
        }
    }
}
