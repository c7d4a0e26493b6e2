/*
 * Turns a step-by-step calculation kind into its readable title by switching over every member of
 * the enum, so a member added to the enum also needs a matching case here or it shows the fallback
 * text.
 */
namespace Belvovan.UK.BrightPay.Data
{
    public static class StepByStepCalculationTypeExtensions
    {
        /// <summary>
        /// Returns the property value as a string.
        /// </summary>
        public static string AsString(this StepByStepCalculationType value)
        {
            switch (value)
            {
                case StepByStepCalculationType.StatutorySickPay:
                    return "Statutory Sick Pay";
                case StepByStepCalculationType.StatutoryMaternityPay:
                    return "Statutory Maternity Pay";
                case StepByStepCalculationType.OrdinaryStatutoryPaternityPay:
                    return "Ordinary Statutory Paternity Pay";
                case StepByStepCalculationType.AdditionalStatutoryPaternityPay:
                    return "Additional Statutory Paternity Pay";
                case StepByStepCalculationType.StatutoryAdoptionPay:
                    return "Statutory Adoption Pay";
                case StepByStepCalculationType.Tax:
                    return "Tax";
                case StepByStepCalculationType.NationalInsuranceContributions:
                    return "National Insurance Contributions";
                case StepByStepCalculationType.StudentLoanDeductions:
                    return "Student Loan Deductions";
                case StepByStepCalculationType.AttachmentOrderDeductions:
                    return "Attachment Order Deductions";
                // A value with no case, such as an integer cast to the enum, gets the literal text
                // undefined rather than null, unlike the end-of-year submission mapping, so
                // callers can display the result without a null check.
                default:
                    return "undefined";
            }
        }
    }
}
