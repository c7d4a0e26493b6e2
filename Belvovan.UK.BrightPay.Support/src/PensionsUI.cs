using System;
using System.Linq;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.Support
{
    /// <summary>
    /// UI-independent rules of the auto enrolment and pension screens.
    /// </summary>
    public static class PensionsUI
    {
        /// <summary>
        /// The staging date stands once payslips of a period ending on or after it are closed: their assessments rest
        /// on it.
        /// </summary>
        public static bool IsStagingDateLocked(Entities entities)
        {
            DateTime? stagingDate = entities.Employer.AeStagingDate;
            return stagingDate != null && entities.Payslips.Any(e => !e.IsOpen && e.Period.EndDate >= stagingDate.Value);
        }

        /// <summary>
        /// The duties start date is the staging date, and stands on the same terms.
        /// </summary>
        public static bool IsDutiesStartDateLocked(Entities entities)
        {
            return IsStagingDateLocked(entities);
        }

        /// <summary>
        /// The earliest staging date that can be given: the day after the last period with closed payslips (periods
        /// closed before the duties started are not assessed again); none while no payslip is closed.
        /// </summary>
        public static DateTime? StagingDateMinimum(Entities entities)
        {
            return entities.Payslips.Where(e => !e.IsOpen).Select(e => (DateTime?)e.Period.EndDate).Max()?.AddDays(1);
        }

        /// <summary>
        /// What happens next to an employee whose auto enrolment is ignored on the payslip.
        /// </summary>
        public static string PayslipAeIgnoredFutureActionDescription(Payslip payslip)
        {
            return $"Auto enrolment will be assessed again from the pay period after {payslip.Period.EndDate:d MMMM yyyy}.";
        }

        /// <summary>
        /// An opt-in or join may still be postponed while the payslip's period starts within three months of the later
        /// of the staging date and the employee's start date, and no earlier payslip of the employee was postponed.
        /// </summary>
        public static bool PayslipAeOptInOrJoinPostponementAllowed(Payslip payslip)
        {
            DateTime? stagingDate = payslip.Context?.Employer.AeStagingDate;
            DateTime? startDate = payslip.Employee.StartDate;
            DateTime? from = stagingDate == null ? startDate : startDate == null || startDate < stagingDate ? stagingDate : startDate;
            return from != null && payslip.Period.StartDate < from.Value.AddMonths(3) && !payslip.Employee.Payslips.Any(e => e != payslip && e.AeDeferralDate != null);
        }

        /// <summary>
        /// The name a letter of the kind is printed and filed under.
        /// </summary>
        public static string AELetterName(PensionsLetterType letterType)
        {
            switch (letterType)
            {
                case PensionsLetterType.AeEnrolledLetter:
                    return "Enrolment Letter";
                case PensionsLetterType.AeCanEnrolLetter:
                    return "Can Enrol Letter";
                case PensionsLetterType.AePostponedLetter:
                    return "Postponement Letter";
                case PensionsLetterType.AeRateIncreaseLetter:
                    return "Contribution Rate Increase Letter";
                default:
                    return "Right to Opt In or Join Letter";
            }
        }
    }
}
