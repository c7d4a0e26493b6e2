/*
 * Computes the running totals a payslip carries in from earlier periods, and derives net pay,
 * take-home pay and employer cost for the current payslip. CalculatePreCumulatives fills every
 * PreCumulative field in one of two ways. One way extends a pre-paying payslip's carried totals
 * with the payslips in sequence after it. The other adds the employee's starting cumulatives, plus
 * previous-employment figures for some taxes, to the employee's payslips whose period ended
 * earlier. CalculatePay reads NetPay, so CalculateNetPay must run first for Pay to be current.
 */
using System; using System.Collections.Generic; using System.Data; using System.Data.SqlClient; using System.Linq; using System.ComponentModel; using System.Data.Entity.Core.Objects; using System.Data.Entity.Core.Objects.DataClasses; using System.Data.Entity.Core.EntityClient; using System.Data.Entity.Spatial; using System.Runtime.Serialization; using System.Xml.Serialization; using Belvovan.IE.Workings; using Belvovan.BrightPay.Cloud.Data;
namespace Belvovan.IE.BrightPay.Data {
    /// <summary>
    ///	Payslip object for entity model BrightPay Employer/Employee Data
    /// </summary>
    public partial class Payslip : EntityObject, IPayslip, ICloudPayslip {
        #region Partial Methods
        /// <summary>
        /// Sets each PreCumulative field to a base value plus the summed per-period amounts of
        /// earlier payslips, so the current period's own figures are never included.
        /// </summary>
        private void CalculatePreCumulatives() {
            // A frozen payslip keeps its stored totals, even if earlier payslips have since
            // changed.
            if (IsPreCumulativesFrozen)
                return;

            // When a pre-paying period number is set, totals chain from that payslip instead of
            // being rebuilt from the employee's starting figures.
            if (PrePayingPeriodNumber != null)
            {
                var prePayingPayslip = GetPrePayingPayslip();
                // Materialised once, because the list is enumerated again by each of the many Sum
                // calls below.
                var previousPayslips = GetPreviousPayslipsInSequence().ToList();

                // Each total is the pre-paying payslip's carried-in value plus the matching amount
                // summed over the listed payslips. For example, a carried-in 1000 gross with
                // listed grosses of 200 and 300 gives 1500. An empty list sums to 0 and leaves the
                // carried-in value. Starting cumulatives and previous-employment figures are not
                // added here; they reach this branch only through the pre-paying payslip's own
                // totals.
                PreCumulativeMaternityBenefit = prePayingPayslip.PreCumulativeMaternityBenefit + previousPayslips.Sum(e => e.MaternityBenefit);
                PreCumulativeMaternityBenefitTopUp = prePayingPayslip.PreCumulativeMaternityBenefitTopUp + previousPayslips.Sum(e => e.MaternityBenefitTopUp);
                PreCumulativePaternityBenefit = prePayingPayslip.PreCumulativePaternityBenefit + previousPayslips.Sum(e => e.PaternityBenefit);
                PreCumulativePaternityBenefitTopUp = prePayingPayslip.PreCumulativePaternityBenefitTopUp + previousPayslips.Sum(e => e.PaternityBenefitTopUp);
                PreCumulativeAdoptionBenefit = prePayingPayslip.PreCumulativeAdoptionBenefit + previousPayslips.Sum(e => e.AdoptionBenefit);
                PreCumulativeAdoptionBenefitTopUp = prePayingPayslip.PreCumulativeAdoptionBenefitTopUp + previousPayslips.Sum(e => e.AdoptionBenefitTopUp);
                PreCumulativeParentsBenefit = prePayingPayslip.PreCumulativeParentsBenefit + previousPayslips.Sum(e => e.ParentsBenefit);
                PreCumulativeParentsBenefitTopUp = prePayingPayslip.PreCumulativeParentsBenefitTopUp + previousPayslips.Sum(e => e.ParentsBenefitTopUp);
                PreCumulativeNotionalPay = prePayingPayslip.PreCumulativeNotionalPay + previousPayslips.Sum(e => e.NotionalPay);
                PreCumulativeGrossPay = prePayingPayslip.PreCumulativeGrossPay + previousPayslips.Sum(e => e.GrossPay);
                PreCumulativePayeablePay = prePayingPayslip.PreCumulativePayeablePay + previousPayslips.Sum(e => e.PayeablePay);
                PreCumulativePaye = prePayingPayslip.PreCumulativePaye + previousPayslips.Sum(e => e.Paye);
                PreCumulativeEmployeePrsiablePay = prePayingPayslip.PreCumulativeEmployeePrsiablePay + previousPayslips.Sum(e => e.EmployeePrsiablePay);
                PreCumulativeEmployeePrsi = prePayingPayslip.PreCumulativeEmployeePrsi + previousPayslips.Sum(e => e.EmployeePrsi);
                PreCumulativeEmployerPrsiablePay = prePayingPayslip.PreCumulativeEmployerPrsiablePay + previousPayslips.Sum(e => e.EmployerPrsiablePay);
                PreCumulativeEmployerPrsi = prePayingPayslip.PreCumulativeEmployerPrsi + previousPayslips.Sum(e => e.EmployerPrsi);
                PreCumulativeInsurableWeeks = prePayingPayslip.PreCumulativeInsurableWeeks + previousPayslips.Sum(e => e.InsurableWeeks);
                PreCumulativeUscablePay = prePayingPayslip.PreCumulativeUscablePay + previousPayslips.Sum(e => e.UscablePay);
                PreCumulativeUsc = prePayingPayslip.PreCumulativeUsc + previousPayslips.Sum(e => e.Usc);
                PreCumulativeLpt = prePayingPayslip.PreCumulativeLpt + previousPayslips.Sum(e => e.Lpt);
                PreCumulativeAscablePay = prePayingPayslip.PreCumulativeAscablePay + previousPayslips.Sum(e => e.AscablePay);
                PreCumulativeAsc = prePayingPayslip.PreCumulativeAsc + previousPayslips.Sum(e => e.Asc);
                PreCumulativeSsp = prePayingPayslip.PreCumulativeSsp + previousPayslips.Sum(e => e.Ssp);
                PreCumulativeAeEmployeeContribution = prePayingPayslip.PreCumulativeAeEmployeeContribution + previousPayslips.Sum(e => e.AeEmployeeContribution);
                PreCumulativeAeEmployerContribution = prePayingPayslip.PreCumulativeAeEmployerContribution + previousPayslips.Sum(e => e.AeEmployerContribution);
                PreCumulativePensionablePay = prePayingPayslip.PreCumulativePensionablePay + previousPayslips.Sum(e => e.PensionablePay);
                PreCumulativeEmployeePension = prePayingPayslip.PreCumulativeEmployeePension + previousPayslips.Sum(e => e.EmployeePension);
                PreCumulativeEmployeeAdditionalVoluntaryPension = prePayingPayslip.PreCumulativeEmployeeAdditionalVoluntaryPension + previousPayslips.Sum(e => e.EmployeeAdditionalVoluntaryPension);
                PreCumulativeEmployerPension = prePayingPayslip.PreCumulativeEmployerPension + previousPayslips.Sum(e => e.EmployerPension);
                PreCumulativeEmployeeCwps = prePayingPayslip.PreCumulativeEmployeeCwps + previousPayslips.Sum(e => e.EmployeeCwps);
                PreCumulativeEmployerCwps = prePayingPayslip.PreCumulativeEmployerCwps + previousPayslips.Sum(e => e.EmployerCwps);
                PreCumulativeEmployeeNeci = prePayingPayslip.PreCumulativeEmployeeNeci + previousPayslips.Sum(e => e.EmployeeNeci);
                PreCumulativeEmployerNeci = prePayingPayslip.PreCumulativeEmployerNeci + previousPayslips.Sum(e => e.EmployerNeci);
                PreCumulativeNetPay = prePayingPayslip.PreCumulativeNetPay + previousPayslips.Sum(e => e.NetPay);
                PreCumulativePay = prePayingPayslip.PreCumulativePay + previousPayslips.Sum(e => e.Pay);
                PreCumulativeCostToEmployer = prePayingPayslip.PreCumulativeCostToEmployer + previousPayslips.Sum(e => e.CostToEmployer);
                // Returning here keeps the date-based calculation below from overwriting the
                // chained totals.
                return;
            }

            // Uses a strict comparison, so any payslip ending on the same date as this one,
            // including this payslip itself, is left out.
            var previousPayslipsInUse = Employee.Payslips.Where(e => e.Period.EndDate < Period.EndDate).ToList();
            // With no earlier payslips, each total below equals its starting figure alone.
            bool any = previousPayslipsInUse.Count > 0;

            // For example, a starting maternity benefit of 50 and earlier payslips of 20 and 30
            // give a total of 100.
            PreCumulativeMaternityBenefit = Employee.StartingCumulativeMaternityBenefit + (any ? previousPayslipsInUse.Sum(e => e.MaternityBenefit) : 0);
            PreCumulativeMaternityBenefitTopUp = Employee.StartingCumulativeMaternityBenefitTopUp + (any ? previousPayslipsInUse.Sum(e => e.MaternityBenefitTopUp) : 0);
            PreCumulativePaternityBenefit = Employee.StartingCumulativePaternityBenefit + (any ? previousPayslipsInUse.Sum(e => e.PaternityBenefit) : 0);
            PreCumulativePaternityBenefitTopUp = Employee.StartingCumulativePaternityBenefitTopUp + (any ? previousPayslipsInUse.Sum(e => e.PaternityBenefitTopUp) : 0);
            PreCumulativeAdoptionBenefit = Employee.StartingCumulativeAdoptionBenefit + (any ? previousPayslipsInUse.Sum(e => e.AdoptionBenefit) : 0);
            PreCumulativeAdoptionBenefitTopUp = Employee.StartingCumulativeAdoptionBenefitTopUp + (any ? previousPayslipsInUse.Sum(e => e.AdoptionBenefitTopUp) : 0);
            PreCumulativeParentsBenefit = Employee.StartingCumulativeParentsBenefit + (any ? previousPayslipsInUse.Sum(e => e.ParentsBenefit) : 0);
            PreCumulativeParentsBenefitTopUp = Employee.StartingCumulativeParentsBenefitTopUp + (any ? previousPayslipsInUse.Sum(e => e.ParentsBenefitTopUp) : 0);
            PreCumulativeNotionalPay = Employee.StartingCumulativeNotionalPay + (any ? previousPayslipsInUse.Sum(e => e.NotionalPay) : 0);
            PreCumulativeGrossPay = Employee.StartingCumulativeGrossPay + (any ? previousPayslipsInUse.Sum(e => e.GrossPay) : 0);
            // Only PAYE-able pay, PAYE, USC-able pay, USC, ASC-able pay and ASC also add a
            // previous-employment figure. Every other total starts from the employee's starting
            // cumulative alone.
            PreCumulativePayeablePay = PreviousEmploymentPayeablePay + Employee.StartingCumulativePayeablePay + (any ? previousPayslipsInUse.Sum(e => e.PayeablePay) : 0);
            PreCumulativePaye = PreviousEmploymentPaye + Employee.StartingCumulativePaye + (any ? previousPayslipsInUse.Sum(e => e.Paye) : 0);
            PreCumulativeEmployeePrsiablePay = Employee.StartingCumulativeEmployeePrsiablePay + (any ? previousPayslipsInUse.Sum(e => e.EmployeePrsiablePay) : 0);
            PreCumulativeEmployeePrsi = Employee.StartingCumulativeEmployeePrsi + (any ? previousPayslipsInUse.Sum(e => e.EmployeePrsi) : 0);
            PreCumulativeEmployerPrsiablePay = Employee.StartingCumulativeEmployerPrsiablePay + (any ? previousPayslipsInUse.Sum(e => e.EmployerPrsiablePay) : 0);
            PreCumulativeEmployerPrsi = Employee.StartingCumulativeEmployerPrsi + (any ? previousPayslipsInUse.Sum(e => e.EmployerPrsi) : 0);
            // Insurable weeks have no single starting value. The base is the sum of NumberOfWeeks
            // over the starting PRSI classes, so classes of 10 and 5 weeks give a base of 15
            // before earlier payslips are added.
            PreCumulativeInsurableWeeks = Employee.StartingCumulativePrsiClasses.Sum(e => e.NumberOfWeeks) + (any ? previousPayslipsInUse.Sum(e => e.InsurableWeeks) : 0);
            PreCumulativeUscablePay = PreviousEmploymentUscablePay + Employee.StartingCumulativeUscablePay + (any ? previousPayslipsInUse.Sum(e => e.UscablePay) : 0);
            PreCumulativeUsc = PreviousEmploymentUsc + Employee.StartingCumulativeUsc + (any ? previousPayslipsInUse.Sum(e => e.Usc) : 0);
            PreCumulativeLpt = Employee.StartingCumulativeLpt + (any ? previousPayslipsInUse.Sum(e => e.Lpt) : 0);
            PreCumulativeAscablePay = PreviousEmploymentAscablePay + Employee.StartingCumulativeAscablePay + (any ? previousPayslipsInUse.Sum(e => e.AscablePay) : 0);
            PreCumulativeAsc = PreviousEmploymentAsc + Employee.StartingCumulativeAsc + (any ? previousPayslipsInUse.Sum(e => e.Asc) : 0);
            PreCumulativeSsp = Employee.StartingCumulativeSsp + (any ? previousPayslipsInUse.Sum(e => e.Ssp) : 0);
            PreCumulativeAeEmployeeContribution = Employee.StartingCumulativeAeEmployeeContribution + (any ? previousPayslipsInUse.Sum(e => e.AeEmployeeContribution) : 0);
            PreCumulativeAeEmployerContribution = Employee.StartingCumulativeAeEmployerContribution + (any ? previousPayslipsInUse.Sum(e => e.AeEmployerContribution) : 0);
            PreCumulativePensionablePay = Employee.StartingCumulativePensionablePay + (any ? previousPayslipsInUse.Sum(e => e.PensionablePay) : 0);
            PreCumulativeEmployeePension = Employee.StartingCumulativeEmployeePension + (any ? previousPayslipsInUse.Sum(e => e.EmployeePension) : 0);
            PreCumulativeEmployeeAdditionalVoluntaryPension = Employee.StartingCumulativeEmployeeAdditionalVoluntaryPension + (any ? previousPayslipsInUse.Sum(e => e.EmployeeAdditionalVoluntaryPension) : 0);
            PreCumulativeEmployerPension = Employee.StartingCumulativeEmployerPension + (any ? previousPayslipsInUse.Sum(e => e.EmployerPension) : 0);
            PreCumulativeEmployeeCwps = Employee.StartingCumulativeEmployeeCwps + (any ? previousPayslipsInUse.Sum(e => e.EmployeeCwps) : 0);
            PreCumulativeEmployerCwps = Employee.StartingCumulativeEmployerCwps + (any ? previousPayslipsInUse.Sum(e => e.EmployerCwps) : 0);
            PreCumulativeEmployeeNeci = Employee.StartingCumulativeEmployeeNeci + (any ? previousPayslipsInUse.Sum(e => e.EmployeeNeci) : 0);
            PreCumulativeEmployerNeci = Employee.StartingCumulativeEmployerNeci + (any ? previousPayslipsInUse.Sum(e => e.EmployerNeci) : 0);
            PreCumulativeNetPay = Employee.StartingCumulativeNetPay + (any ? previousPayslipsInUse.Sum(e => e.NetPay) : 0);
            PreCumulativePay = Employee.StartingCumulativePay + (any ? previousPayslipsInUse.Sum(e => e.Pay) : 0);
            PreCumulativeCostToEmployer = Employee.StartingCumulativeCostToEmployer + (any ? previousPayslipsInUse.Sum(e => e.CostToEmployer) : 0);
        }

        /// <summary>
        /// For example, gross 1000 plus DSP benefit payments of 100, less pension 50, PAYE 150,
        /// employee PRSI 40, USC 30 and ASC 0, gives 830. Non-liable additions and after-liability
        /// deductions are handled later, in CalculatePay.
        /// </summary>
        private void CalculateNetPay() {
            NetPay = GrossPay + SumOfDspBenefitPayments - TotalEmployeePension - Paye - EmployeePrsi - Usc - Asc;
        }

        /// <summary>
        /// Adds on the items kept outside NetPay, then recomputes the employer's total cost.
        /// </summary>
        private void CalculatePay() {
            // An addition counts as non-liable only if none of its five liability flags is set.
            // The non-taxable value of one-off benefits and employee withdrawals from savings
            // schemes are counted too.
            SumOfNonLiableAdditions =
                Additions.Where(e => !e.IsPayeDeducted && !e.IsEmployeePrsiDeducted && !e.IsEmployerPrsiDeducted && !e.IsUscDeducted && !e.IsAscDeducted).Sum(e => e.Amount) +
                IOneOffBenefits.Sum(e => e.NonTaxableValue) + SavingsSchemeTransactions.Sum(e => e.EmployeeWithdrawl);
            // A deduction counts here only if it is flagged as taken before none of the five
            // liabilities. CWPS contributes its after-PAYE weekly rate times its number of weeks,
            // and NECI contributes its after-PAYE amount. LPT, employee savings contributions and
            // the AE employee contribution are also included.
            SumOfAfterLiabilityDeductions = Lpt + 
                Deductions.Where(e => !e.IsDeductedBeforePaye && !e.IsDeductedBeforeEmployeePrsi && !e.IsDeductedBeforeEmployerPrsi && !e.IsDeductedBeforeUsc && !e.IsDeductedBeforeAsc).Sum(e => e.Amount) +
                CwpsDeductions.Sum(e => e.DeductAfterPayeWeeklyRate * e.NumberOfWeeks) + NeciDeductions.Sum(e => e.DeductAfterPayeAmount) + 
                SavingsSchemeTransactions.Sum(e => e.EmployeeContributionAmount) + AeEmployeeContribution;
            // Depends on NetPay already being current. For example, 830 + 20 − 100 = 750.
            Pay = NetPay + SumOfNonLiableAdditions - SumOfAfterLiabilityDeductions;
            // Notional pay is added unless the employer setting excludes it. All additions count,
            // whatever their flags. The deductions subtracted are exactly those the
            // after-liability sum above leaves out, namely any flagged as taken before at least
            // one liability. One-off benefits count at their full taxable plus non-taxable value.
            CostToEmployer =
                SumOfPayments + Ssp + (Context.Employer.IsNotionalPayExludedFromCostToEmployer ? 0 : NotionalPay + NonTaxableNotionalPay) + Additions.Sum(e => e.Amount) -
                Deductions.Where(e => e.IsDeductedBeforePaye || e.IsDeductedBeforeEmployeePrsi || e.IsDeductedBeforeEmployerPrsi || e.IsDeductedBeforeUsc || e.IsDeductedBeforeAsc).Sum(e => e.Amount) +
                EmployerPrsi + AeEmployerContribution + EmployerPension + EmployerCwps + EmployerNeci + IOneOffBenefits.Sum(e => e.TaxableValue + e.NonTaxableValue) +
                SavingsSchemeTransactions.Sum(e => e.EmployerContributionAmount);
            // Called only after Pay and CostToEmployer hold their new values.
            InvalidateCashRequirement();
        }
        #endregion
    }
}
