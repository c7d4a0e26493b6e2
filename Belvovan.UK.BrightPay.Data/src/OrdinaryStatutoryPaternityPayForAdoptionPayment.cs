using System;
using System.Linq;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The adoption twin of OrdinaryStatutoryPaternityPayPayment: the same weekly calculation, with
    /// the matching week and placement date of the adoption in place of the qualifying week and
    /// birth date.
    /// </summary>
    public partial class OrdinaryStatutoryPaternityPayForAdoptionPayment : IStatutoryParentingPayPayment, IStatutoryPayPayment, IPayslipItem
    {
        public IParentingLeave ParentingLeave => OrdinaryPaternityLeaveForAdoption;

        public string Type => "Ordinary Statutory Paternity Pay (Adoption)";

        public bool IsChanged()
        {
            return EntityState != System.Data.Entity.EntityState.Unchanged;
        }

        public void OnChanged()
        {
            Payslip?.Calculate();
        }

        public void Calculate(bool calculateIfInScheduledPayslip = false)
        {
            OrdinaryPaternityLeaveForAdoption leave = OrdinaryPaternityLeaveForAdoption;
            StartDate = DateTimeUtilities.Max(leave.StartDate, Payslip.Period.StartDate);
            EndDate = DateTimeUtilities.Min(leave.EndDate, Payslip.Period.EndDate);

            // A manual amount is kept as is; the description is left untouched too.
            if (IsAmountOverridden)
            {
                return;
            }

            // Scheduled payslips carry a zero amount unless the caller asks for calculation.
            if (!calculateIfInScheduledPayslip && Payslip.IsScheduled)
            {
                Amount = 0;
                return;
            }

            // The 26th week of employment must be in or before the matching week.
            if (leave.Employee.StartDate != null && leave.Employee.StartDate.Value.AddDays(175) > leave.MatchingWeek.AddDays(6))
            {
                Description = string.Format(@"The employee is not entitled to OSPP because {0} has not been in employment for long enough (the 26th week of employment must be in or before the matching week).", Payslip.Employee.GetHeOrShe());
                Amount = 0;
                return;
            }

            if (leave.Employee.LeaveDate != null && leave.Employee.LeaveDate.Value < leave.PlacementDate)
            {
                Description = string.Format(@"The employee is not entitled to OSPP because {0} employment ceased before the placement date.", Payslip.Employee.GetHisOrHer());
                Amount = 0;
                return;
            }

            var averageWeeklyEarnings = leave.GetUsedAverageWeeklyEarnings();
            if (!OrdinaryPaternityLeaveForAdoption.IsQualifyingAverageWeeklyEarnings(averageWeeklyEarnings, leave.MatchingDate))
            {
                Description = string.Format(@"The employee is not entitled to OSPP because {0} average weekly earnings are not high enough (sufficient historical data to calculate average weekly earnings may not be available).", Payslip.Employee.GetHisOrHer());
                Amount = 0;
                return;
            }

            if (leave.StatutoryPaymentMethodId == Data.StatutoryPaymentMethodId.UsePayWeeks)
            {
                var normalRate = (averageWeeklyEarnings * 0.9m).RoundUpPenny();
                var date = leave.StartDate.AddDays(6);
                while (date < Payslip.Period.StartDate)
                {
                    date = date.AddDays(7);
                }

                var numberOfPayWeeks = 0;
                var numberOfWeeksInRange = 0;
                var numberOfDaysClashing = 0;
                var amount = 0m;
                while (date <= Payslip.Period.EndDate && date <= leave.EndDate)
                {
                    var generalRate = Math.Min(Constants.Ospp.WeeklyRates.OrderByDescending(e => e.Key).First(e => e.Key <= date.AddDays(-6)).Value, normalRate);
                    if (leave.IsClashingWithSspPayDays(date))
                    {
                        numberOfDaysClashing += 1;
                    }
                    else if (leave.IsOverKeepInTouchAllowance(date))
                    {
                        numberOfWeeksInRange += 1;
                    }
                    else
                    {
                        numberOfPayWeeks += 1;
                        amount += generalRate;
                    }

                    date = date.AddDays(7);
                }

                Description = string.Format("{0} pay week{1}", numberOfPayWeeks.ToWordString(true), numberOfPayWeeks == 1 ? "" : "s");
                if (numberOfDaysClashing > 0)
                {
                    Description += string.Format(@" (employee was not entitled to OSPP in {0} week{1} due to receiving SSP in the same week)", numberOfDaysClashing.ToWordString(), numberOfDaysClashing == 1 ? "" : "s");
                }

                if (numberOfWeeksInRange > 0)
                {
                    Description += string.Format(@" (employee was not entitled to OSPP in {0} week{1} due to having returned to work for one or more days)", numberOfWeeksInRange.ToWordString(), numberOfWeeksInRange == 1 ? "" : "s");
                }

                Amount = amount;
            }
        }
    }
}
