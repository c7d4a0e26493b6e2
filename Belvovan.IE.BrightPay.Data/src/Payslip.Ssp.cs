using System;
using System.Data.Entity;
using System.Linq;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Payslip
    {
        /// <summary>
        /// Statutory sick pay for the period. An eligible employee is paid for the certified sick days
        /// of the period (or the days requested instead), up to the days left of the yearly allowance,
        /// each at the statutory percentage of the typical daily pay (typical weekly pay over typical
        /// working days), capped per day. The payslip is then recalculated.
        /// </summary>
        public void CalculateSsp()
        {
            var allowedDays = 0m;
            var ssp = 0m;

            if (SspIsEligible)
            {
                var days = SspRequestedDays ?? Employee.CountCertifiedSickDaysInPeriod(Period);
                var remainingDays = Math.Max(0m, Constants.StatutorySickPay.MaxNumberOfSspDays - PreCumulativeSspAllowedDays);
                allowedDays = Math.Min(days, remainingDays);

                var dailyPay = SspTypicalWorkingDaysPerWeek > 0m ? SspTypicalWeeklyPay / SspTypicalWorkingDaysPerWeek : 0m;
                var dailySsp = Math.Min(dailyPay * Constants.StatutorySickPay.PercentageOfDailyPay, Constants.StatutorySickPay.MaxDailyPayment);
                ssp = (allowedDays * dailySsp).RoundToNearestPenny();
            }

            SspAllowedDays = allowedDays;
            Ssp = ssp;

            if (EntityState != EntityState.Detached)
            {
                Calculate();
            }
        }

        /// <summary>
        /// The sick days already paid in the year before this payslip: the employee's starting figure,
        /// those of a previous employment, and those of the employee's earlier payslips.
        /// </summary>
        public void CalculatePreCumulativeSspAllowedDays()
        {
            PreCumulativeSspAllowedDays = Employee.StartingCumulativeSspAllowedDays + PreviousEmploymentSspAllowedDays
                + Employee.Payslips.Where(e => e.Period.EndDate < Period.EndDate).Sum(e => e.SspAllowedDays);
        }
    }
}
