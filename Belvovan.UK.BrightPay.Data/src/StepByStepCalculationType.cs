/*
 * Names nine payroll calculations, from statutory payments to tax, National Insurance and
 * deductions, for step-by-step working.
 */
namespace Belvovan.UK.BrightPay.Data
{
    public enum StepByStepCalculationType
    {
        StatutorySickPay,
        StatutoryMaternityPay,
        OrdinaryStatutoryPaternityPay,
        AdditionalStatutoryPaternityPay,
        StatutoryAdoptionPay,
        Tax,
        NationalInsuranceContributions,
        StudentLoanDeductions,
        AttachmentOrderDeductions
    }
}
