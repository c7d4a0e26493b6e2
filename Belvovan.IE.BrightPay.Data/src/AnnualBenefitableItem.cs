using System.Collections.Generic;
using System.Linq;
using Belvovan.IE.Workings;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// An annual benefit in kind (such as medical insurance) given to an employee between two dates; it
    /// keeps one AnnualBenefit per open payslip it is relevant to, as Accommodation keeps its benefits.
    /// </summary>
    public partial class AnnualBenefitableItem
    {
        string IBenefitableItem.TypeName => EnumUtilities.GetDescription(AnnualBenefitableItemType);

        public bool HasBenefitsInClosedPayslips()
        {
            return Benefits.Any(e => !e.Payslip.IsOpen);
        }

        public void OnChanged()
        {
            OnChanged(false);
        }

        /// <summary>
        /// Adds a benefit to each open payslip the item now applies to and removes it from each open
        /// payslip it no longer applies to, then recalculates the earliest of them unless the caller
        /// batches several changes.
        /// </summary>
        public void OnChanged(bool disablePayslipCalculation)
        {
            if (this.Employee == null)
            {
                return;
            }

            List<Payslip> payslips =
                this.Employee.Payslips.Where(e => e.IsOpen && (IsAppliedTo(e) || IAnnualBenefitableItemExtensions.IsRelevantTo(this, e))).OrderBy(e => e.Period.EndDate).ToList();

            if (!payslips.Any())
            {
                return;
            }

            foreach (Payslip payslip in payslips)
            {
                bool isRelevantToPayslip = IAnnualBenefitableItemExtensions.IsRelevantTo(this, payslip);

                AnnualBenefit annualBenefit = Benefits.FirstOrDefault(e => e.PayslipId == payslip.Id);

                bool isCalculationDisabled = payslip.IsCalculationDisabled;

                if (!isCalculationDisabled)
                {
                    payslip.IsCalculationDisabled = true;
                }

                if (isRelevantToPayslip && annualBenefit == null)
                {
                    annualBenefit = new AnnualBenefit { BenefitableItem = this };

                    Payslip previousPayslip = payslip.PreviousPayslip;

                    AnnualBenefit previousBenefit =
                        previousPayslip != null ? Benefits.FirstOrDefault(e => e.PayslipId == previousPayslip.Id) : null;

                    // The previous period's contribution is carried over, rescaled to this payslip's
                    // pay frequency; with no earlier record the starting contribution is used.
                    annualBenefit.EmployeeContribution = previousBenefit != null
                        ? Calculator.ConvertPeriodAmount(previousBenefit.EmployeeContribution, previousPayslip.Period.PayrollPeriodType, payslip.Period.PayrollPeriodType, false)
                        : StartingPeriodEmployeeContribution;

                    annualBenefit.Payslip = payslip;
                }
                else if (!isRelevantToPayslip && annualBenefit != null)
                {
                    Employee.Context.DeleteObject(annualBenefit);
                }

                if (!isCalculationDisabled)
                {
                    payslip.IsCalculationDisabled = false;
                }
            }

            if (!disablePayslipCalculation)
            {
                payslips.First().Calculate(false, false, false);
            }
        }

        public bool IsAppliedTo(Payslip payslip)
        {
            return payslip.AnnualBenefits.Any(e => e.AnnualBenefitableItemId == this.Id);
        }

        /// <summary>
        /// Benefits are deleted before the item itself.
        /// </summary>
        public void Delete()
        {
            foreach (AnnualBenefit annualBenefit in Benefits.ToList())
            {
                this.Employee.Context.DeleteObject(annualBenefit);
            }

            this.Employee.Context.DeleteObject(this);
        }
    }
}
