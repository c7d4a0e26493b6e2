using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The leave is paid block by block: each block puts its Statutory Parental Bereavement Pay on
    /// the open payslips its weeks end in.
    /// </summary>
    public partial class ParentalBereavementLeave : IParentingLeave
    {
        public DateTime StatutoryPayStartDate => Blocks.Any() ? Blocks.Min(e => e.StatutoryPayStartDate) : StartDate.AddDays(6);

        public IEnumerable<Day> Days => Employee.Days.Where(e => e.Date >= StartDate && e.Date <= EndDate);

        /// <summary>
        /// Why the employee is not entitled to the pay (26 weeks' employment by the qualifying
        /// week, earnings of at least the lower earnings limit), or null where entitled.
        /// </summary>
        public string GetNonEntitlementReason()
        {
            if (Employee.StartDate != null && Employee.StartDate.Value.AddDays(175) > QualifyingWeek.AddDays(6))
            {
                return string.Format(@"The employee is not entitled to SPBP because {0} has not been in employment for long enough (the 26th week of employment must be in or before the qualifying week).", Employee.GetHeOrShe());
            }

            if (!OrdinaryPaternityLeave.IsQualifyingAverageWeeklyEarnings(AverageWeeklyEarnings, QualifyingWeek))
            {
                return string.Format(@"The employee is not entitled to SPBP because {0} average weekly earnings are not high enough.", Employee.GetHisOrHer());
            }

            return null;
        }

        /// <summary>
        /// Any day worked in the week (a keep-in-touch day) ends the pay for that week.
        /// </summary>
        internal bool IsOverKeepInTouchAllowance(DateTime weekEndDate)
        {
            return Days.Any(e => e.Date > weekEndDate.AddDays(-7) && e.Date <= weekEndDate && e.IsKeepInTouchDay);
        }

        internal bool IsClashingWithSspPayDays(DateTime weekEndDate)
        {
            return Days.Any(e => e.Date > weekEndDate.AddDays(-7) && e.Date <= weekEndDate && e.IsSspPayDay);
        }

        public bool IsRelevantTo(Payslip payslip)
        {
            return Blocks.Any(e => e.IsRelevantTo(payslip));
        }

        public bool IsAppliedTo(Payslip payslip)
        {
            return Blocks.Any(e => e.IsAppliedTo(payslip));
        }

        public bool IsChanged()
        {
            return EntityState != EntityState.Unchanged || Blocks.Any(e => e.EntityState != EntityState.Unchanged);
        }

        public void OnChanged()
        {
            foreach (ParentalBereavementLeaveBlock block in Blocks.ToList())
            {
                block.OnChanged();
            }
        }

        public void Delete()
        {
            Entities context = Employee.Context;
            foreach (ParentalBereavementLeaveBlock block in Blocks.ToList())
            {
                block.Delete();
            }

            context.DeleteObject(this);
        }
    }

    /// <summary>
    /// A block is paid from its seventh day, a week at a time, on the open payslips whose periods
    /// hold the weeks' last days.
    /// </summary>
    public partial class ParentalBereavementLeaveBlock : IParentingLeaveBlock
    {
        IParentingLeave IParentingLeaveBlock.ParentingLeave => ParentalBereavementLeave;

        public DateTime StatutoryPayStartDate => StartDate.AddDays(6);

        public int NumberOfWeeks => Math.Max(1, (EndDate.AddDays(1) - StartDate).Days / 7);

        public bool IsSettingsLocked
        {
            get
            {
                if (EntityState == EntityState.Added)
                {
                    return false;
                }

                Payslip mostRecentlyClosedPayslip = ParentalBereavementLeave.Employee.GetMostRecentlyClosedPayslip();
                return mostRecentlyClosedPayslip != null && StatutoryPayStartDate <= mostRecentlyClosedPayslip.Period.EndDate;
            }
        }

        public bool IsRelevantTo(Payslip payslip)
        {
            return ParentalBereavementLeave.EmployeeId == payslip.EmployeeId && StatutoryPayStartDate <= payslip.Period.EndDate && EndDate >= payslip.Period.StartDate;
        }

        public bool IsAppliedTo(Payslip payslip)
        {
            return payslip.StatutoryParentalBereavementPayPayments.Any(e => e.Block == this);
        }

        public void OnChanged()
        {
            List<Payslip> relevantPayslips = ParentalBereavementLeave.Employee.Payslips.Where(e => e.IsOpen && (IsAppliedTo(e) || IsRelevantTo(e))).OrderBy(e => e.Period.EndDate).ToList();
            if (!relevantPayslips.Any())
            {
                return;
            }

            foreach (Payslip relevantPayslip in relevantPayslips)
            {
                bool isRelevant = IsRelevantTo(relevantPayslip);
                StatutoryParentalBereavementPayPayment applied = relevantPayslip.StatutoryParentalBereavementPayPayments.FirstOrDefault(e => e.Block == this);
                bool isCalculationDisabled = relevantPayslip.IsCalculationDisabled;
                if (!isCalculationDisabled)
                {
                    relevantPayslip.IsCalculationDisabled = true;
                }

                if (isRelevant && applied == null)
                {
                    applied = new StatutoryParentalBereavementPayPayment { Block = this, Payslip = relevantPayslip };
                    applied.Calculate();
                }
                else if (!isRelevant && applied != null)
                {
                    applied.Payslip = null;
                }
                else if (applied != null)
                {
                    applied.Calculate();
                }

                if (!isCalculationDisabled)
                {
                    relevantPayslip.IsCalculationDisabled = false;
                }
            }

            relevantPayslips.First().Calculate();
        }

        public void Delete()
        {
            Entities context = ParentalBereavementLeave.Employee.Context;
            foreach (StatutoryParentalBereavementPayPayment payment in Payments.ToList())
            {
                payment.DeleteDepartmentAssociations(context);
                context.DeleteObject(payment);
            }

            context.DeleteObject(this);
        }
    }

    public partial class StatutoryParentalBereavementPayPayment : IEntityWithDepartmentAssociations
    {
    }
}
