using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The payslip's totals a journal is made of. Gross pay holds the additions liable to PAYE or
    /// NI less the deductions taken before them; the rest of the additions and deductions, with the
    /// pension contributions and attachment orders, come between it and the take-home pay.
    /// </summary>
    public partial class Payslip
    {
        public decimal SumOfStatutoryPay => StatutorySickPayPayments.Sum(e => e.Amount) + StatutoryMaternityPayPayments.Sum(e => e.Amount) + StatutoryPaternityPayPayments.Sum(e => e.Amount)
                + StatutoryPaternityPayForAdoptionPayments.Sum(e => e.Amount) + StatutoryAdoptionPayPayments.Sum(e => e.Amount) + StatutorySharedParentalPayPayments.Sum(e => e.Amount)
                + OrdinaryStatutoryPaternityPayPayments.Sum(e => e.Amount) + OrdinaryStatutoryPaternityPayForAdoptionPayments.Sum(e => e.Amount)
                + AdditionalStatutoryPaternityPayPayments.Sum(e => e.Amount) + AdditionalStatutoryPaternityPayForAdoptionPayments.Sum(e => e.Amount)
                + StatutoryNeonatalCarePayPayments.Sum(e => e.Amount) + StatutoryParentalBereavementPayPayments.Sum(e => e.Amount);

        public decimal SumOfNonLiableAdditions => Additions.Where(e => !e.IsPayeDeducted && !e.IsNationalInsuranceDeducted).Sum(e => e.Amount);

        public decimal SumOfBeforeLiabilityDeductions => Deductions.Where(e => e.IsDeductedBeforePaye || e.IsDeductedBeforeNationalInsurance).Sum(e => e.Amount);

        /// <summary>
        /// The deductions taken after PAYE and NI, the attachment orders and the employee's pension contributions.
        /// </summary>
        public decimal SumOfAfterLiabilityDeductions => Deductions.Where(e => !e.IsDeductedBeforePaye && !e.IsDeductedBeforeNationalInsurance).Sum(e => e.Amount) + SumOfAttachmentOrderDeductions + TotalEmployeePension;

        public decimal SumOfAttachmentOrderDeductions => AttachmentOrderDeductions.Sum(e => e.Amount);

        public decimal TotalEmployeePension => AeQualifyingSchemeDeductions.Sum(e => e.EmployeeContributionAmount + e.EmployeeAdditionalVoluntaryContributionAmount) + PensionSchemeDeductions.Sum(e => e.Amount);

        public decimal TotalEmployerPension => AeQualifyingSchemeDeductions.Sum(e => e.TotalEmployerContributionAmount) + PensionSchemeDeductions.Sum(e => e.TotalEmployerContributionAmount);

        public decimal TotalPension => TotalEmployeePension + TotalEmployerPension;
    }
}
