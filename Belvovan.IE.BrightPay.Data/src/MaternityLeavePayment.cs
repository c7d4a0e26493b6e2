using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class MaternityLeavePayment : IParentingLeavePayment, IDspBenefitPayment, IPayslipItem, IEntity, IPayslipItemWithDepartmentAssociations, IEntityWithDepartmentAssociations
    {
        #region IEntityWithDepartmentAssociations implementation

        public event EventHandler DepartmentsChanged;

        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations
        {
            get { return DepartmentAssociations; }
        }

        #endregion

        #region IParentingLeavePayment

        public IParentingLeave ParentingLeave
        {
            get { return MaternityLeave; }
            // The cast throws InvalidCastException if the value is any other IParentingLeave type.
            set { MaternityLeave = (MaternityLeave) value; }
        }

        public string Type { get { return "Maternity Benefit"; } }

        #endregion

        #region IEntity interface

        public void OnChanged() { }

        public bool IsChanged()
        {
            return EntityState != System.Data.Entity.EntityState.Unchanged;
        }

        System.Data.Entity.EntityState IEntity.EntityState { get { return base.EntityState; } }

        /// <summary>
        /// Existing associations are deleted first so the payslip's split replaces them rather than
        /// adding duplicate departments.
        /// </summary>
        public void CopyPayslipDepartmentAssociations()
        {
            //delete existing department associations
            DeleteDepartmentAssociations(Payslip.Context);
            //clone payslip department associations
            foreach (var pda in Payslip.DepartmentAssociations)
            {
                DepartmentAssociations.Add(new MaternityLeavePaymentDepartmentAssociation
                                    {
                                        Department = pda.Department,
                                        Weighting = pda.Weighting
                                    });
            }
            //raise DepartmentsChanged event
            if (DepartmentsChanged != null)
            {
                DepartmentsChanged(this, EventArgs.Empty);
            }
        }

        public void DeleteDepartmentAssociations(Entities context)
        {
            // ToList takes a snapshot because DeleteObject removes each item from the collection
            // while the loop is still running.
            foreach (var pemda in DepartmentAssociations.ToList())
            {
                context.DeleteObject(pemda);
            }
        }

        #endregion

        /// <summary>
        /// Calculates the maternity benefit amount and description for the payslip period.
        /// </summary>
        /// <param name="calculateIfInScheduledPayslip">If set to <c>true</c> calculate even if we are in a scheduled payslip (i.e. in the future)</param>
        public void Calculate(bool calculateIfInScheduledPayslip = false)
        {
            // StartDate and EndDate are the overlap of the leave and the payslip period. They are
            // set before the scheduled check, so they are updated even when the amounts are wiped.
            StartDate = DateTimeUtilities.Max(MaternityLeave.StartDate, Payslip.Period.StartDate);
            EndDate = DateTimeUtilities.Min(MaternityLeave.EndDate, Payslip.Period.EndDate);
            //check if we are calculating now or in the future and if we are paid in full
            //  calc now always in post-paid
            //  calc future always in scheduled
            //  hence only calc scheduled when requested
            if (!calculateIfInScheduledPayslip && Payslip.IsScheduled)
            {
                //all dsp cookery should happen in the post-paid payslip, so wipe out calcs for scheduled payslips
                BenefitAmount = 0;
                BenefitDescription = String.Empty;
            }
            else if (MaternityLeave.IsEmployerPayingBenefit && MaternityLeave.BenefitAmount != 0)
            {
                // Step weekly from the first payment date to the first payment week on or after
                // the period start.
                var currentWeek = ParentingLeave.BenefitFirstPaymentDate;
                while (currentWeek < Payslip.Period.StartDate) currentWeek = currentWeek.AddDays(7);
                //calculate pro rata benefit amount
                var paidAmount = 0m;
                var paidWeeks = 0;
                var partialWeeks = 0;
                //create the cut off datetime
                var cutOff = DateTimeUtilities.Min(MaternityLeave.EndDate, MaternityLeave.StartDate.AddDays(181));
                while (currentWeek <= Payslip.Period.EndDate && currentWeek <= ParentingLeave.BenefitLastPaymentDate)
                {
                    //start date is after start of current week, so calculate pro rata benefit
                    if (MaternityLeave.StartDate > currentWeek)
                    {
                        // Benefit is paid over a 6-day week, so this counts the days left after
                        // the start day. For example, a start 2 days into the week gives 7 - 2 - 1
                        // = 4 days, so 4/6 of the weekly rate.
                        var daysInWeek = 7 - MaternityLeave.StartDate.Subtract(currentWeek).Days - 1;
                        // A start on the last day of the week leaves 0 paid days, so the week is
                        // skipped and not counted in paidWeeks.
                        if (daysInWeek == 0)
                        {
                            currentWeek = currentWeek.AddDays(7);
                            continue;
                        }
                        // The decimal divisor stops integer division, which would make 4/6 equal 0.
                        paidAmount += MaternityLeave.BenefitAmount * (daysInWeek / 6m);
                        if (daysInWeek < 6) partialWeeks++;
                    }
                    //we are beyond 182 days
                    else if (cutOff < currentWeek.AddDays(6))
                    {
                        // This counts the days from the week start to the cutoff inclusive, capped
                        // at 6. For example, a cutoff 2 days in gives 3 days, so half the weekly
                        // rate.
                        var daysInWeek = Math.Min(6,cutOff.Subtract(currentWeek).Days + 1);
                        if (daysInWeek == 0)
                        {
                            currentWeek = currentWeek.AddDays(7);
                            continue;
                        }
                        paidAmount += MaternityLeave.BenefitAmount * (daysInWeek / 6m);
                        if (daysInWeek < 6) partialWeeks++;
                    }
                    else
                    {
                        paidAmount += MaternityLeave.BenefitAmount;
                    }
                    paidWeeks++;
                    currentWeek = currentWeek.AddDays(7);
                }
                //two partial weeks are counted as a single week
                if (partialWeeks == 2)
                {
                    paidWeeks--;
                    partialWeeks = 0;
                }
                BenefitAmount = paidAmount;
                // The output reads, for example, "<words> weeks at €250.00 per week (one week pro
                // rata)". A null last argument formats as nothing.
                BenefitDescription = String.Format("{0} week{1} at €{2} per week{3}",
                                                   paidWeeks.ToWordString(true),
                                                   paidWeeks == 1 ? "" : "s",
                                                   MaternityLeave.BenefitAmount.ToString("N02"),
                                                   partialWeeks > 0
                                                       ? (paidWeeks == 1 ? " (pro rata)" : " (one week pro rata)")
                                                       : null);
            }
            else
            {
                BenefitAmount = 0;
                BenefitDescription = "Not applicable";
            }
        }

        /// <summary>
        /// Calculates the top up amount.
        /// </summary>
        /// <param name="sumOfPayments">The sum of payments.</param>
        /// <param name="sumOfDspBenefitPayments">The sum of DSP benefit payments.</param>
        /// <param name="calculateIfInScheduledPayslip">If set to <c>true</c> calculate even if we are in a scheduled payslip (i.e. in the future)</param>
        public void CalculateTopUpAmount(decimal sumOfPayments, decimal sumOfDspBenefitPayments, bool calculateIfInScheduledPayslip = false)
        {
            //check if we are calculating now or in the future and if we are paid in full
            //  calc now always in post-paid
            //  calc future always in scheduled
            //  hence only calc scheduled when requested
            if (!calculateIfInScheduledPayslip && Payslip.IsScheduled)
            {
                //all dsp cookery should happen in the post-paid payslip, so wipe out calcs for scheduled payslips
                TopUpAmount = 0;
                // Null, not empty, means there is no top-up line to describe.
                TopUpDescription = null;
            }
            else if (MaternityLeave.TopUpMethod == TopUpMethod.None || MaternityLeave.TopUp == 0)
            {
                TopUpAmount = 0;
                TopUpDescription = null;
            }
            else if (MaternityLeave.TopUpMethod == TopUpMethod.FixedAmount)
            {
                TopUpAmount = MaternityLeave.TopUp;
                // A fixed top-up is paid in full, whatever else is on the payslip.
                TopUpDescription = String.Format("Fixed amount of {0}{1}.", "€", TopUpAmount.ToString("N02"));
            }
            else if (MaternityLeave.TopUpMethod == TopUpMethod.GrossPay)
            {
                // The top-up is whatever reaches the target gross after other payments and DSP
                // benefit, never negative. For example, a target of 800 with 300 paid and 250
                // benefit gives 250; with 900 already paid it gives 0.
                TopUpAmount = Math.Max(0, MaternityLeave.TopUp - sumOfPayments - sumOfDspBenefitPayments);
                TopUpDescription = String.Format("To achieve gross earnings of {0}{1}", "€", MaternityLeave.TopUp.ToString("N02"));
            }
        }
    }
}
