/*
 * Builds the CSV text for auto-enrolment pension contribution submissions in several provider
 * layouts, all appending to one shared StringBuilder. Each layout writer adds a header line and
 * then calls a details writer once per payslip, and every details or trailer record starts by
 * appending a newline. The header must therefore be written first, or the text would begin with a
 * blank line. Deductions are always filtered to the submission's account, and when a payslip has
 * none an empty deduction is used so that the employee still gets a row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Belvovan.BrightPay.Cloud.Client;
using Belvovan.BrightPay.Cloud.Common;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class AeContributionsSubmission : EntityObject, IEntity, IWithAttributes, IIrrevertable, IHasCollectionTracking
    {
        /// <summary>
        /// Appends one "D" record per deduction the payslip has for the submission's account, so an
        /// employee in two schemes on the same account gets two rows. Contact details, enrolment
        /// and status are worked out once and reused for every row.
        /// </summary>
        private static void WritePeoplesPensionCsvDetailsRecord(StringBuilder sb, AeContributionsSubmission submission, Payslip payslip)
        {
            var employee = payslip.Employee;
            // Home phone is preferred and Work is the fallback; with duplicates of a type, the
            // first in the collection wins.
            var homeOrWorkPhone = employee.PhoneNumbers.FirstOrDefault(e => e.Type == "Home");
            if (homeOrWorkPhone == null)
            {
                homeOrWorkPhone = employee.PhoneNumbers.FirstOrDefault(e => e.Type == "Work");
            }

            var personalOrWorkMobile = employee.PhoneNumbers.FirstOrDefault(e => e.Type == "Personal mobile");
            if (personalOrWorkMobile == null)
            {
                personalOrWorkMobile = employee.PhoneNumbers.FirstOrDefault(e => e.Type == "Work mobile");
            }

            // Sorting primary first makes this pick the primary Personal address if there is one,
            // otherwise any Personal address; the next step falls back to a primary address of any
            // type.
            var personalEmailAddress = employee.EmailAddresses
                .OrderByDescending(e => e.IsPrimary)
                .FirstOrDefault(e => e.Type == "Personal");

            if (personalEmailAddress == null)
            {
                personalEmailAddress = employee.EmailAddresses.FirstOrDefault(e => e.IsPrimary);
            }

            // Try to find an opt-outed enrolment
            var enrolment = payslip.AeEnrolment?.UseIf(e => e.OptOutDate.HasValue)
                                ?? payslip.PreviousPayslip?.AeEnrolment?.UseIf(e => e.OptOutDate.HasValue && payslip.AeEnrolment == null && e.Scheme?.Account == submission.Account);

            // Now check if the opt out date falls after the pay period end date
            if (enrolment != null)
            {
                // An opt-out dated after this period ends is ignored, so the row shows the
                // position as at this period. For example, an opt-out on 15 May for a period
                // ending 30 April clears the enrolment, and status and dates then come from the
                // payslip.
                if (enrolment.OptOutDate.Value > payslip.Period.EndDate)
                {
                    enrolment = null;
                }   
            }

            // And get the deductions for the account
            var deductions = payslip.AeQualifyingSchemeDeductions.Any(f => f.Scheme.AeAccountId == submission.Account.Id) 
                                       ? payslip.AeQualifyingSchemeDeductions.Where(f => f.Scheme.AeAccountId == submission.Account.Id).ToArray() 
                                       : new[] { new AeQualifyingSchemeDeduction() };

            // When the account had no deductions on this payslip, the loop runs once with an empty
            // deduction, and the scheme name is then taken from the previous payslip.
            foreach (var deduction in deductions)
            {
                sb.Append(Environment.NewLine);

                // Status and the three dates below all come from the same source, the opted-out
                // enrolment or else the payslip, so a row never mixes the two.
                var status = (enrolment?.GetOriginalAeStatus() ?? payslip.AeStatus);

                var enrolmentDate = enrolment != null ? enrolment.EnrolmentDate : payslip.AeEnrolmentDate;
                var joinDate = enrolment != null ? enrolment.JoinDate : payslip.AeJoinDate;
                var optInDate = enrolment != null ? enrolment.OptInDate : payslip.AeOptInDate;

                sb.Append($"D");
                // Dots are dropped from the title, so "Mr." becomes "Mr".
                sb.Append($",{employee.Title?.Replace(".", "")}");
                // Any gender other than Male is written as F.
                sb.Append($",{(employee.Gender == Gender.Male ? "M" : "F")}");
                // Names keep only letters, hyphens, apostrophes and spaces before truncation, so
                // "O'Neil2" becomes "O'Neil"; forename and middle name are cut to 30 characters,
                // surname to 45.
                sb.Append($",{StringUtilities.UpToLength(StringUtilities.RemoveMatchingPattern(employee.Name, @"[^A-Za-z\-' ]"), 30)}");
                sb.Append($",{StringUtilities.UpToLength(StringUtilities.RemoveMatchingPattern(employee.MiddleName, @"[^A-Za-z\-' ]"), 30)}");
                sb.Append($",{StringUtilities.UpToLength(StringUtilities.RemoveMatchingPattern(employee.Surname, @"[^A-Za-z\-' ]"), 45)}");
                sb.Append($",{employee.DateOfBirth?.ToString("yyyy-MM-dd")}");
                // Spaces are removed from the NI number, but one trailing space is kept if the
                // stored value ends with one: "AB 12 34 56 " becomes "AB123456 ". A null number
                // gives an empty field.
                sb.Append($",{(employee.NationalInsuranceNumber?.EndsWith(" ") == true ? employee.NationalInsuranceNumber.Replace(" ", "") + " " : employee.NationalInsuranceNumber?.Replace(" ", "")) ?? string.Empty}");
                // Use the enrolment external identifier for all submissions
                // if that doesn't exist and the employee opted out then use the previous payslip enrolment external identifier
                // if that doesn't exist then use the works number, or the employee guid when the works number is empty
                sb.Append($",{payslip.AeEnrolment?.ExternalIdentifier ?? (payslip.AeOptOutDate.HasValue ? payslip.PreviousPayslip?.AeEnrolment?.ExternalIdentifier : null) ?? (!String.IsNullOrEmpty(employee.WorksNumber) ? employee.WorksNumber.UpToLength(50) : employee.Guid.UpToLength(50))}");                
                // Runs of commas are removed from address lines because a comma inside a field
                // would shift every later column.
                sb.Append($",{StringUtilities.UpToLength(StringUtilities.RemoveMatchingPattern(employee.AddressLine1, ",+"), 50)}");
                sb.Append($",{StringUtilities.UpToLength(StringUtilities.RemoveMatchingPattern(employee.AddressLine2, ",+"), 50)}");
                sb.Append($",{StringUtilities.UpToLength(StringUtilities.RemoveMatchingPattern(employee.AddressLine3, ",+"), 50)}");
                sb.Append($",{StringUtilities.UpToLength(StringUtilities.RemoveMatchingPattern(employee.AddressLine4, ",+"), 50)}");
                sb.Append($",{StringUtilities.UpToLength(employee.PostCode, 50)}");
                // Phone numbers keep only digits, hyphen, plus and space, and are cut to 20
                // characters; a missing phone gives an empty field.
                sb.Append($",{(homeOrWorkPhone != null ? StringUtilities.UpToLength(StringUtilities.RemoveMatchingPattern(homeOrWorkPhone.Value, @"[^0-9\-+ ]"), 20) : string.Empty)}");
                sb.Append($",{(personalOrWorkMobile != null ? StringUtilities.UpToLength(StringUtilities.RemoveMatchingPattern(personalOrWorkMobile.Value, @"[^0-9\-+ ]"), 20) : string.Empty)}");
                sb.Append($",{(personalEmailAddress != null ? StringUtilities.UpToLength(personalEmailAddress.Value, 75) : string.Empty)}");
                sb.Append($",{employee.StartDate?.ToString("yyyy-MM-dd")}");
                // "NS" marks a new start: the enrolment differs from the previous payslip's, or in
                // the first period the recorded previous status differs from the current one.
                // Otherwise "LS" is written when there is no enrolment or its scheme belongs to
                // another account, and the field is empty when neither applies.
                sb.Append($",{((payslip.PreviousPayslip != null && payslip.AeEnrolmentId != payslip.PreviousPayslip.AeEnrolmentId) || (payslip.Period.IsFirst && payslip.AePreviousStatus.HasValue && payslip.AePreviousStatus != payslip.AeStatus) ? "NS" : payslip.AeEnrolmentId == null || payslip.AeEnrolment.Scheme.AeAccountId != submission.Account.Id ? "LS" : string.Empty)}");
                sb.Append($",{employee.LeaveDate?.ToString("yyyy-MM-dd")}");
                // A real deduction supplies its own scheme name; the empty deduction borrows the
                // first matching scheme from the previous payslip, or leaves the field blank if
                // there is none. Names are cut to 40 characters.
                sb.Append($",{(deduction.Scheme == null ? (payslip.PreviousPayslip != null && payslip.PreviousPayslip.AeQualifyingSchemeDeductions.Any(e => e.Scheme.AeAccountId == submission.Account.Id) ? payslip.PreviousPayslip.AeQualifyingSchemeDeductions.First(e => e.Scheme.AeAccountId == submission.Account.Id).Scheme.Name.UpToLength(40) : null) : deduction.Scheme.Name.UpToLength(40))}");
                // Joined maps to "Entitled", OptedIn to "Non Eligible" and Enrolled to "Eligible";
                // any other status gives an empty field.
                sb.Append($",{(status == AeStatus.Joined ? "Entitled" : status == AeStatus.OptedIn ? "Non Eligible" : status == AeStatus.Enrolled ? "Eligible" : string.Empty)}");
                sb.Append($",{enrolmentDate?.ToString("yyyy-MM-dd")}");
                sb.Append($",{joinDate?.ToString("yyyy-MM-dd")}");
                // An opt-out date is written only when the enrolment survived the period-end check
                // above.
                sb.Append($",{enrolment?.OptOutDate?.ToString("yyyy-MM-dd")}");
                sb.Append($",{optInDate?.ToString("yyyy-MM-dd")}");
                // Amounts are clamped at zero and printed with two decimals, so -5.50 becomes
                // "0.00" and 12.3 becomes "12.30".
                sb.Append($",{Math.Max(payslip.EmployeePensionablePay, 0M).ToString("F02")}");
                sb.Append($",{Math.Max(deduction.QualifyingEarnings, 0M).ToString("F02")}");
                sb.Append($",{Math.Max(deduction.TotalEmployerContributionAmount, 0M).ToString("F02")}");
                sb.Append($",{Math.Max(deduction.TotalEmployeeContributionAmount, 0M).ToString("F02")}");
                // These three columns come from account field values stored on the payslip;
                // FirstOrDefault passes null when the field was never set.
                sb.Append($",{AeAccountFieldValue.GetString(payslip.AeAccountFieldValues.FirstOrDefault(e => e.Field == AeAccountField.PeoplesPension_IncorrectReason))}");
                sb.Append($",{AeAccountFieldValue.GetDecimalString(payslip.AeAccountFieldValues.FirstOrDefault(e => e.Field == AeAccountField.PeoplesPension_InsurancePremium), "F02")}");
                sb.Append($",{AeAccountFieldValue.GetDateTimeString(payslip.AeAccountFieldValues.FirstOrDefault(e => e.Field == AeAccountField.PeoplesPension_OptOutPeriodStartDate), "yyyy-MM-dd")}");
            }
        }
        /// <summary>
        /// Appends the "T" trailer carrying the total contribution for the account across all
        /// payslips. The clamp applies to the grand total, not to each payslip: totals of 100 and
        /// -30 give "70.00", while -30 alone gives "0.00".
        /// </summary>
        private static void WritePeoplesPensionCsvTrailerRecord(StringBuilder sb, AeContributionsSubmission submission, IEnumerable<Payslip> payslips)
        {
            sb.Append(Environment.NewLine);
            sb.Append("T");
            sb.Append($",{Math.Max(payslips.SelectMany(e => e.AeQualifyingSchemeDeductions.Where(f => f.Scheme.AeAccountId == submission.Account.Id)).Sum(e => e.TotalContributionAmount), 0M).ToString("F02")}");
        }
        /// <summary>
        /// Writes the header and then exactly one row per payslip.
        /// </summary>
        private static void WriteLegalAndGeneralCsv(StringBuilder sb, AeContributionsSubmission submission, IEnumerable<Payslip> payslips)
        {
            WriteLegalAndGeneralCsvHeaderRecord(sb);

            foreach (var payslip in payslips)
            {
                WriteLegalAndGeneralCsvDetailsRecord(sb, submission, payslip);
            }
        }
        /// <summary>
        /// Writes twelve column names; their order must match the fields appended by the details
        /// writer.
        /// </summary>
        private static void WriteLegalAndGeneralCsvHeaderRecord(StringBuilder sb)
        {
            sb.Append($"NI number");
            sb.Append($",Surname");
            sb.Append($",Forename");
            sb.Append($",Member's regular contribution amount");
            sb.Append($",Employer's regulation contribution amount");
            sb.Append($",Member's single contribution amount");
            sb.Append($",Employer's single contribution amount");
            sb.Append($",Contribution status");
            sb.Append($",Contribution status date");
            sb.Append($",Payroll / staff reference");
            sb.Append($",Salary");
            sb.Append($",Salary effective date");
        }
        /// <summary>
        /// Sums every matching deduction into a single row, so several schemes on the same account
        /// are merged rather than listed separately as in the People's Pension layout.
        /// </summary>
        private static void WriteLegalAndGeneralCsvDetailsRecord(StringBuilder sb, AeContributionsSubmission submission, Payslip payslip)
        {
            var employee = payslip.Employee;
            // And get the deductions for the account
            var deductions = payslip.AeQualifyingSchemeDeductions.Any(f => f.Scheme.AeAccountId == submission.Account.Id)
                ? payslip.AeQualifyingSchemeDeductions.Where(f => f.Scheme.AeAccountId == submission.Account.Id).ToArray()
                : new[] { new AeQualifyingSchemeDeduction() };

            sb.Append(Environment.NewLine);
            sb.Append($"{(employee.NationalInsuranceNumber?.EndsWith(" ") == true ? employee.NationalInsuranceNumber.Replace(" ", "") + " " : employee.NationalInsuranceNumber?.Replace(" ", "")) ?? string.Empty}"); // NI number
            sb.Append($",{StringUtilities.UpToLength(StringUtilities.RemoveMatchingPattern(employee.Surname, @"[^A-Za-z\-' ]"), 30)}"); // Surname
            // Unlike the surname, the forename pattern removes spaces, so "Mary Ann" becomes
            // "MaryAnn"; it is then cut to 18 characters.
            sb.Append($",{StringUtilities.UpToLength(StringUtilities.RemoveMatchingPattern(employee.Name, @"[^A-Za-z\-']"), 18)}"); // Forename
            sb.Append($",{Math.Max(deductions.Sum(e => e.EmployeeContributionAmount), 0M).ToString("F02")}"); // Member's regular contribution amount
            sb.Append($",{Math.Max(deductions.Sum(e => e.EmployerContributionAmount), 0M).ToString("F02")}"); // Employer's regulation contribution amount
            sb.Append($",{Math.Max(deductions.Sum(e => e.EmployeeAdditionalVoluntaryContributionAmount), 0M).ToString("F02")}"); // Member's single contribution amount
            sb.Append($",{Math.Max(deductions.Sum(e => e.EmployerAdditionalVoluntaryContributionAmount), 0M).ToString("F02")}"); // Employer's single contribution amount
            // The status column is filled from the account's IncorrectReason field value, and its
            // date uses day-first dd/MM/yyyy.
            sb.Append($",{AeAccountFieldValue.GetString(payslip.AeAccountFieldValues.FirstOrDefault(e => e.Field == AeAccountField.LegalAndGeneral_IncorrectReason))}"); // Contribution status
            sb.Append($",{AeAccountFieldValue.GetDateTimeString(payslip.AeAccountFieldValues.FirstOrDefault(e => e.Field == AeAccountField.LegalAndGeneral_IncorrectReasonDate), "dd/MM/yyyy")}"); // Contribution status date
            // The works number keeps only letters, digits and the listed punctuation, and is cut
            // to 30 characters.
            sb.Append($",{StringUtilities.UpToLength(StringUtilities.RemoveMatchingPattern(employee.WorksNumber, @"[^A-Za-z0-9\-\~\:\;\(\)\\\/]"), 30)}"); // Payroll / staff reference
            // Salary and salary effective date are left empty; these two commas keep the row at
            // the header's twelve columns.
            sb.Append($",");
            sb.Append($",");
        }
        /// <summary>
        /// Writes the header and then one row per payslip passed in.
        /// </summary>
        private static void WriteRoyalLondonCsv(StringBuilder sb, AeContributionsSubmission submission, IEnumerable<Payslip> payslips)
        {
            WriteRoyalLondonCsvHeaderRecord(sb);

            foreach (var payslip in payslips)
            {
                WriteRoyalLondonCsvDetailsRecord(sb, submission, payslip);
            }
        }
        private static void WriteRoyalLondonCsvHeaderRecord(StringBuilder sb)
        {
            sb.Append("Title");
            sb.Append(",First name");
            sb.Append(",Last name");
            sb.Append(",Date of birth");
            sb.Append(",National Insurance number");
            sb.Append(",Payroll reference");
            sb.Append(",Earnings in contribution period");
            sb.Append(",Worker contribution (£)");
            sb.Append(",Employer contribution (£)");
        }
        /// <summary>
        /// The row covers the whole tax month, not only this payslip. The submission's period must
        /// be a TaxMonth, because the as-cast gives null for any other type and the filter reads
        /// its start and end dates.
        /// </summary>
        private static void WriteRoyalLondonCsvDetailsRecord(StringBuilder sb, AeContributionsSubmission submission, Payslip payslip)
        {
            var month = submission.IPeriod as TaxMonth;
            var employee = payslip.Employee;
            // Collects the account's deductions from every closed payslip of the employee whose
            // pay date falls in the month. For example, a weekly employee paid four times in the
            // month has all four payslips summed into one row.
            var deductions = payslip.Employee.Payslips.Where(e => !e.IsOpen && e.PayDate >= month.StartDate && e.PayDate <= month.EndDate).SelectMany(e => e.AeQualifyingSchemeDeductions.Where(f => f.Scheme.AeAccountId == submission.Account.Id));
            // With nothing found, an empty deduction is used so the row is still written.
            if (!deductions.Any())
            {
                deductions = new [] { new AeQualifyingSchemeDeduction() };
            }

            sb.Append(Environment.NewLine);
            sb.Append($"{employee.Title}");
            sb.Append($",{StringUtilities.UpToLength(StringUtilities.RemoveMatchingPattern(employee.Name, @"[^A-Za-z\-' ]"), 65)}");
            sb.Append($",{StringUtilities.UpToLength(StringUtilities.RemoveMatchingPattern(employee.Surname, @"[^A-Za-z\-' ]"), 65)}");
            // The date of birth is day-first here, unlike the year-first dates in the People's
            // Pension records.
            sb.Append($",{(employee.DateOfBirth?.ToString("dd/MM/yyyy") ?? String.Empty)}");
            sb.Append($",{(employee.NationalInsuranceNumber?.EndsWith(" ") == true ? employee.NationalInsuranceNumber.Replace(" ", "") + " " : employee.NationalInsuranceNumber?.Replace(" ", "")) ?? string.Empty}");
            // The payroll reference keeps letters, digits, hyphen, slash, hash and space, and is
            // cut to 20 characters.
            sb.Append($",{StringUtilities.UpToLength(StringUtilities.RemoveMatchingPattern(employee.WorksNumber, @"[^A-Za-z0-9\-\/\# ]"), 20)}");
            // Each column is clamped at zero only after summing, so a negative payslip can reduce
            // the monthly total.
            sb.Append($",{Math.Max(0M, deductions.Sum(e => e.QualifyingEarnings)).ToString("F02")}");
            sb.Append($",{Math.Max(0M, deductions.Sum(e => e.TotalEmployeeContributionAmount)).ToString("F02")}");
            sb.Append($",{Math.Max(0M, deductions.Sum(e => e.TotalEmployerContributionAmount)).ToString("F02")}");
        }
        /// <summary>
        /// The template setting selects which header and details writers are used for the whole
        /// file.
        /// </summary>
        private static void WriteSalvusCsv(StringBuilder sb, AeContributionsSubmission submission, IEnumerable<Payslip> payslips, Salvus.SalvusContributionsSubmissionSettings settings)
        {
            switch (settings.Template)
            {
                case Salvus.SalvusCsvTemplate.Assessment:
                    WriteSalvusCsvHeaderRecordAssessment(sb);
                    foreach (var payslip in payslips)
                    {
                        WriteSalvusCsvDetailsRecordAssessment(sb, submission, payslip);
                    }
                    break;

                // Every template value other than Assessment produces the secure-upload layout.
                default:
                    WriteSalvusCsvHeaderRecordSecureUpload(sb);

                    foreach (var payslip in payslips)
                    {
                        WriteSalvusCsvDetailsRecordSecureUpload(sb, submission, payslip);
                    }
                    break;
            }
        }
    }
}
