using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The leave is paid block by block: each block puts its Statutory Neonatal Care Pay on the
    /// open payslips its pay weeks end in.
    /// </summary>
    public partial class NeonatalCareLeave : IParentingLeave
    {
        /// <summary>
        /// Pay starts with the first block's pay.
        /// </summary>
        public DateTime StatutoryPayStartDate => Blocks.Any() ? Blocks.Min(e => e.StatutoryPayStartDate) : StartDate.AddDays(6);

        public IEnumerable<Day> Days => Employee.Days.Where(e => e.Date >= StartDate && e.Date <= EndDate);

        internal decimal GetUsedAverageWeeklyEarnings()
        {
            return IsUsingCalculatedAverageWeeklyEarnings ? AverageWeeklyEarnings : OverridingAverageWeeklyEarnings;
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
            foreach (NeonatalCareLeaveBlock block in Blocks.ToList())
            {
                block.OnChanged();
            }
        }

        public void Delete()
        {
            Entities context = Employee.Context;
            foreach (NeonatalCareLeaveBlock block in Blocks.ToList())
            {
                block.Delete();
            }

            context.DeleteObject(this);
        }
    }

    public partial class StatutoryNeonatalCarePayPayment : IEntityWithDepartmentAssociations
    {
        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;

        public void DeleteDepartmentAssociations(Entities context)
        {
            foreach (StatutoryNeonatalCarePayPaymentDepartmentAssociation association in DepartmentAssociations.ToList())
            {
                context.DeleteObject(association);
            }
        }

        /// <summary>
        /// Pays each week of the block whose last day falls in the payslip's period, at the lower of
        /// the statutory weekly rate and 90% of average weekly earnings, where the employee is
        /// entitled: 26 weeks' employment by the qualifying week and earnings of at least the lower
        /// earnings limit.
        /// </summary>
        public void Calculate()
        {
            NeonatalCareLeave leave = Block.NeonatalCareLeave;
            StartDate = DateTimeUtilities.Max(Block.StartDate, Payslip.Period.StartDate);
            EndDate = DateTimeUtilities.Min(Block.EndDate, Payslip.Period.EndDate);

            if (IsAmountOverridden)
            {
                return;
            }

            if (leave.Employee.StartDate != null && leave.Employee.StartDate.Value.AddDays(175) > leave.QualifyingWeek.AddDays(6))
            {
                Description = string.Format(@"The employee is not entitled to SNCP because {0} has not been in employment for long enough (the 26th week of employment must be in or before the qualifying week).", leave.Employee.GetHeOrShe());
                Amount = 0;
                return;
            }

            decimal averageWeeklyEarnings = leave.GetUsedAverageWeeklyEarnings();
            if (!OrdinaryPaternityLeave.IsQualifyingAverageWeeklyEarnings(averageWeeklyEarnings, leave.QualifyingWeek))
            {
                Description = string.Format(@"The employee is not entitled to SNCP because {0} average weekly earnings are not high enough.", leave.Employee.GetHisOrHer());
                Amount = 0;
                return;
            }

            decimal normalRate = (averageWeeklyEarnings * 0.9m).RoundUpPenny();
            int numberOfPayWeeks = 0;
            decimal amount = 0m;
            for (int week = 1; week <= Block.NumberOfWeeks; week++)
            {
                DateTime weekEndDate = Block.StartDate.AddDays(7 * week - 1);
                if (weekEndDate >= Payslip.Period.StartDate && weekEndDate <= Payslip.Period.EndDate)
                {
                    decimal statutoryRate = Constants.ParentingLeave.WeeklyRates.OrderByDescending(e => e.Key).First(e => e.Key <= weekEndDate.AddDays(-6)).Value;
                    amount += Math.Min(statutoryRate, normalRate);
                    numberOfPayWeeks++;
                }
            }

            Description = string.Format("{0} pay week{1}", numberOfPayWeeks.ToWordString(true), numberOfPayWeeks == 1 ? "" : "s");
            Amount = amount;
        }
    }
}
