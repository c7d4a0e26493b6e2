/*
 * Builds pension contribution upload files as CSV text in a shared StringBuilder, in two layouts.
 * The Penfold layout is a row of column names followed by detail rows for each payslip. Each
 * detail row starts with a newline instead of ending with one, so the header must be written
 * first. The People's Pension layout writes a header record and a column-name row, then one
 * details call per payslip, then a trailer record. Every field after the first is appended with a
 * leading comma, so the order of appends must match the order of the column names.
 */
namespace Belvovan.UK.BrightPay.Data {
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Text;
    using Belvovan.Utilities;

    public partial class AeContributionsSubmission : EntityObject, IEntity, Belvovan.Utilities.IWithAttributes, IIrrevertable, IHasCollectionTracking {
        /// <summary>
        /// Writes the 44 Penfold column names on one line, with no trailing newline; each detail
        /// row supplies its own leading newline.
        /// </summary>
        private static void WritePenfoldCsvHeaderRecordSecureUpload(StringBuilder sb) {
            sb.Append("PAPDISVersion");
            sb.Append(",PensionProviderId");
            sb.Append(",EmployerId");
            sb.Append(",Group");
            sb.Append(",SubGroup");
            sb.Append(",PayPeriodStartDate");
            sb.Append(",PayPeriodEndDate");
            sb.Append(",ContributionDeductionDate");
            sb.Append(",FrequencyCode");
            sb.Append(",TaxPeriod");
            sb.Append(",Title");
            sb.Append(",Forename1");
            sb.Append(",Forename2");
            sb.Append(",Surname");
            sb.Append(",EmployeeId");
            sb.Append(",BirthDate");
            sb.Append(",Gender");
            sb.Append(",NationalInsuranceNumber");
            sb.Append(",Address1");
            sb.Append(",Address2");
            sb.Append(",Address3");
            sb.Append(",Address4");
            sb.Append(",Postcode");
            sb.Append(",Country");
            sb.Append(",EmailAddress");
            sb.Append(",EmploymentStartDate");
            sb.Append(",ExitDate");
            sb.Append(",ExitReasonCode");
            sb.Append(",AssessmentCode");
            sb.Append(",EventCode");
            sb.Append(",EventDate");
            sb.Append(",DeferralDate");
            sb.Append(",AEOptOutDate");
            sb.Append(",AEOptOutReference");
            sb.Append(",EnrolmentCommunicationsIssuedDate");
            sb.Append(",EmployerContributionsAmount");
            sb.Append(",EmployeeContributionsAmount");
            sb.Append(",AdditionalVoluntaryContributionsAmount");
            sb.Append(",AdditionalVoluntaryContributionsPercent");
            sb.Append(",PensionableEarningsAmount");
            sb.Append(",EmployerContributionsPercent");
            sb.Append(",EmployeeContributionsPercent");
            sb.Append(",SalarySacrificeIndicator");
            sb.Append(",AnnualSalary");
        }

        /// <summary>
        /// Writes one row for each qualifying-scheme deduction on the payslip that belongs to the
        /// submission's account. If none match, it writes a single row built from a blank
        /// deduction, so every payslip produces at least one row. Two matching deductions give two
        /// rows with the same employee fields.
        /// </summary>
        private static void WritePenfoldCsvDetailsRecordSecureUpload(StringBuilder sb, AeContributionsSubmission submission, Payslip payslip) {
            var ee = payslip.Employee;

            // Enrolled, OptedIn and Joined all count as enrolled; this flag decides whether the
            // scheme name, contributions and earnings are filled in, and allows the leave-date
            // exit branch.
            bool enrolled = payslip.AeStatus == BrightPay.Data.AeStatus.Enrolled
                || payslip.AeStatus == BrightPay.Data.AeStatus.OptedIn
                || payslip.AeStatus == BrightPay.Data.AeStatus.Joined;

            var contributionAmounts = payslip.AeQualifyingSchemeDeductions
                .Any(f => f.Scheme.AeAccountId == submission.Account.Id)
                ? payslip.AeQualifyingSchemeDeductions.Where(f => f.Scheme.AeAccountId == submission.Account.Id).ToArray()
                : new AeQualifyingSchemeDeduction[] { new AeQualifyingSchemeDeduction() };

            foreach (var contributionAmount in contributionAmounts) {
                sb.Append(Environment.NewLine);
                sb.AppendFormat("{0}", "PAP01");
                // Writes an empty PensionProviderId field.
                sb.Append(",");
                sb.AppendFormat(",{0}", submission.Account.Reference);
                // The blank fallback deduction may have no Scheme, which is why the
                // null-conditional is used here; a null name formats as an empty field.
                sb.AppendFormat(",{0}", enrolled ? contributionAmount.Scheme?.Name : string.Empty);
                // Writes an empty SubGroup field.
                sb.Append(",");
                sb.AppendFormat(",{0}", payslip.Period.StartDate.ToString("yyyy-MM-dd"));
                sb.AppendFormat(",{0}", payslip.Period.EndDate.ToString("yyyy-MM-dd"));
                sb.AppendFormat(",{0}", payslip.PayDate?.ToString("yyyy-MM-dd"));
                // Maps the period type to a frequency code: Week W1, Fortnight W2, FourWeek W4,
                // Month M1, Quarter M3; any other type becomes MA.
                sb.AppendFormat(",{0}", payslip.Period.Type.Id == PeriodTypeId.Week
                    ? "W1"
                    : payslip.Period.Type.Id == PeriodTypeId.Fortnight
                    ? "W2"
                    : payslip.Period.Type.Id == PeriodTypeId.FourWeek
                    ? "W4"
                    : payslip.Period.Type.Id == PeriodTypeId.Month
                    ? "M1"
                    : payslip.Period.Type.Id == PeriodTypeId.Quarter
                    ? "M3"
                    : "MA");
                // TaxPeriod is the HMRC month number for monthly-based periods and the week number
                // otherwise.
                sb.AppendFormat(",{0}", payslip.Period.Type.Basis == PeriodTypeBasis.Monthly ? payslip.HmrcMonthNumber : payslip.HmrcWeekNumber);
                sb.AppendFormat(",{0}", ee.Title);
                // The ",+" pattern targets runs of commas, which would otherwise split a value
                // across extra columns; Title, MiddleName and PostCode are written without it.
                sb.AppendFormat(",{0}", ee.Name.RemoveMatchingPattern(",+"));
                sb.AppendFormat(",{0}", ee.MiddleName);
                sb.AppendFormat(",{0}", ee.Surname.RemoveMatchingPattern(",+"));
                // Uses the works number as the employee identifier, falling back to the Guid when
                // the works number is null or empty.
                sb.AppendFormat(",{0}", !string.IsNullOrEmpty(ee.WorksNumber) ? ee.WorksNumber : ee.Guid);
                sb.AppendFormat(",{0}", ee.DateOfBirth.HasValue ? ee.DateOfBirth.Value.ToString("yyyy-MM-dd") : string.Empty);
                // Any gender other than Male is written as F.
                sb.AppendFormat(",{0}", ee.Gender == Gender.Male ? "M" : "F");
                // Strips every space but keeps one trailing space if the original ended with one,
                // so "AB 12 34 56 " becomes "AB123456 "; a null number gives an empty field.
                sb.AppendFormat(",{0}", ee.NationalInsuranceNumber != null
                    ? ee.NationalInsuranceNumber.EndsWith(" ") ? ee.NationalInsuranceNumber.Replace(" ", "") + " " : ee.NationalInsuranceNumber.Replace(" ", "")
                    : string.Empty);
                sb.AppendFormat(",{0}", ee.AddressLine1.RemoveMatchingPattern(",+"));
                sb.AppendFormat(",{0}", ee.AddressLine2.RemoveMatchingPattern(",+"));
                sb.AppendFormat(",{0}", ee.AddressLine3.RemoveMatchingPattern(",+"));
                sb.AppendFormat(",{0}", ee.AddressLine4.RemoveMatchingPattern(",+"));
                sb.AppendFormat(",{0}", ee.PostCode);
                sb.AppendFormat(",{0}", ee.Country == Country.OutsideOfUk ? ee.ForeignCountry : "United Kingdom");
                // Ordering descending by the boolean IsPrimary puts primary addresses first; with
                // no addresses FirstOrDefault gives null and the field is empty.
                sb.AppendFormat(",{0}", ee.EmailAddresses.OrderByDescending(e => e.IsPrimary).FirstOrDefault()?.Value);
                sb.AppendFormat(",{0}", ee.StartDate.HasValue ? ee.StartDate.Value.ToString("yyyy-MM-dd") : string.Empty);

                // Always writes exactly two fields, ExitDate and ExitReasonCode. An enrolled
                // worker who left on or before the period end gets the leave date with code 3 if
                // deceased or 1 otherwise. That takes precedence over an AE cessation date, which
                // gets code 2. With neither, both fields are empty.
                if (enrolled && ee.LeaveDate != null && ee.LeaveDate.Value <= payslip.Period.EndDate) {
                    sb.AppendFormat(",{0}", ee.LeaveDate.Value.ToString("yyyy-MM-dd"));
                    sb.AppendFormat(",{0}", ee.IsDeceased ? "3" : "1");
                } else if (payslip.AeCessationDate != null) {
                    sb.AppendFormat(",{0}", payslip.AeCessationDate.Value.ToString("yyyy-MM-dd"));
                    sb.AppendFormat(",{0}", "2");
                } else {
                    sb.Append(",");
                    sb.Append(",");
                }

                // AssessmentCode: Enrolled 1, OptedIn 2, Joined 3, every other status 0.
                sb.AppendFormat(",{0}", payslip.AeStatus == BrightPay.Data.AeStatus.Enrolled
                    ? "1"
                    : payslip.AeStatus == BrightPay.Data.AeStatus.OptedIn
                    ? "2"
                    : payslip.AeStatus == BrightPay.Data.AeStatus.Joined
                    ? "3"
                    : "0");

                // EventCode and EventDate are reported only when the event for the current status
                // falls within this pay period, as judged by IsInRange. An enrolment whose
                // previous status was MustReenrol is code 6, otherwise 1. If the status matches
                // but its date lies outside the period, the else branch writes 0 and an empty
                // date.
                if (payslip.AeStatus == BrightPay.Data.AeStatus.Enrolled
                    && payslip.AeEnrolmentDate != null
                    && DateTimeUtilities.IsInRange(payslip.AeEnrolmentDate.Value, payslip.Period.StartDate, payslip.Period.EndDate)) {
                    sb.AppendFormat(",{0}", payslip.AePreviousStatus.GetValueOrDefault() == BrightPay.Data.AeStatus.MustReenrol
                        ? "6"
                        : "1");

                    sb.AppendFormat(",{0}", payslip.AeEnrolmentDate.Value.ToString("yyyy-MM-dd"));

                } else if (payslip.AeStatus == BrightPay.Data.AeStatus.OptedIn
                  && payslip.AeOptInDate != null
                  && DateTimeUtilities.IsInRange(payslip.AeOptInDate.Value, payslip.Period.StartDate, payslip.Period.EndDate)) {
                    sb.AppendFormat(",{0}", "2");
                    sb.AppendFormat(",{0}", payslip.AeOptInDate.Value.ToString("yyyy-MM-dd"));
                } else if (payslip.AeStatus == BrightPay.Data.AeStatus.Joined
                  && payslip.AeJoinDate != null
                  && DateTimeUtilities.IsInRange(payslip.AeJoinDate.Value, payslip.Period.StartDate, payslip.Period.EndDate)) {
                    sb.AppendFormat(",{0}", "3");
                    sb.AppendFormat(",{0}", payslip.AeJoinDate.Value.ToString("yyyy-MM-dd"));
                } else {
                    sb.AppendFormat(",{0}", "0");
                    sb.Append(",");
                }

                // DeferralDate is written only for Postponed workers; a null date formats as an
                // empty field.
                sb.AppendFormat(",{0}", payslip.AeStatus == BrightPay.Data.AeStatus.Postponed ? payslip.AeDeferralDate?.ToString("yyyy-MM-dd") : null);
                // An opt-out date after the period end is left out, so a future opt-out does not
                // appear early.
                sb.AppendFormat(",{0}", payslip.AeOptOutDate != null && payslip.AeOptOutDate.Value <= payslip.Period.EndDate
                    ? payslip.AeOptOutDate.Value.ToString("yyyy-MM-dd")
                    : string.Empty);
                // Writes empty AEOptOutReference and EnrolmentCommunicationsIssuedDate fields.
                sb.Append(",");
                sb.Append(",");
                // Contributions are formatted with two decimals; workers who are not enrolled get
                // 0.00 for the three amount columns.
                sb.AppendFormat(",{0}", enrolled ? contributionAmount.TotalEmployerContributionAmount.ToString("F02") : "0.00");
                sb.AppendFormat(",{0}", enrolled ? contributionAmount.EmployeeContributionAmount.ToString("F02") : "0.00");
                sb.AppendFormat(",{0}", enrolled ? contributionAmount.EmployeeAdditionalVoluntaryContributionAmount.ToString("F02") : "0.00");
                // Writes an empty AdditionalVoluntaryContributionsPercent field.
                sb.Append(",");
                // Unlike the amounts above, earnings and both percentages are left empty for
                // workers who are not enrolled, rather than written as 0.00.
                sb.AppendFormat(",{0}", enrolled ? contributionAmount.QualifyingEarnings.ToString("F02") : string.Empty);
                sb.AppendFormat(",{0}", enrolled ? contributionAmount.GetActualEmployerContributionPercentage(true).ToString("F02") : string.Empty);
                sb.AppendFormat(",{0}", enrolled ? contributionAmount.GetActualEmployeeContributionPercentage().ToString("F02") : string.Empty);

                // Writes 1 when GetBoolean is true for the payslip's Penfold_IsSalarySacrifice
                // field value and 0 otherwise; FirstOrDefault yields null when the payslip has no
                // such value.
                sb.AppendFormat(",{0}", AeAccountFieldValue.GetBoolean(payslip.AeAccountFieldValues.FirstOrDefault(e => e.Field == AeAccountField.Penfold_IsSalarySacrifice), false)
                    ? "1"
                    : "0");
                // AnnualSalary annualises pensionable pay by the number of periods in a year and
                // floors it at zero: 2000 a month times 12 gives 24000.00, and negative pay gives
                // 0.00.
                sb.AppendFormat(",{0}",
                    Math.Max(0, payslip.EmployeePensionablePay * payslip.Period.Type.NumberInYear).ToString("F02"));
            }
        }
        /// <summary>
        /// Writes the People's Pension file in the order header, one detail record per payslip,
        /// then trailer; the trailer receives the same payslip sequence, so it is enumerated twice.
        /// </summary>
        private static void WritePeoplesPensionCsv(StringBuilder sb, AeContributionsSubmission submission, IEnumerable<Payslip> payslips, AeEarningsPeriodSubmissionSettings settings) {
            WritePeoplesPensionCsvHeaderRecord(sb, submission, settings);

            foreach (var payslip in payslips) {
                WritePeoplesPensionCsvDetailsRecord(sb, submission, payslip);
            }

            WritePeoplesPensionCsvTrailerRecord(sb, submission, payslips);
        }

        /// <summary>
        /// Writes the H record with the account reference, the earnings period dates and the
        /// literal FL, then the 33-name column row without a trailing newline. Each earnings period
        /// date comes from settings when set and otherwise from the submission's IPeriod.
        /// </summary>
        private static void WritePeoplesPensionCsvHeaderRecord(StringBuilder sb, AeContributionsSubmission submission, AeEarningsPeriodSubmissionSettings settings) {
            sb.Append("H");
            sb.AppendFormat(",{0}", submission.Account.Reference);
            sb.AppendFormat(",{0}", (settings.EarningsPeriodStartDate ?? submission.IPeriod.StartDate).ToString("yyyy-MM-dd"));
            sb.AppendFormat(",{0}", (settings.EarningsPeriodEndDate ?? submission.IPeriod.EndDate).ToString("yyyy-MM-dd"));
            sb.AppendFormat(",{0}", "FL");
            sb.Append(Environment.NewLine);
            sb.Append("Record Type");
            sb.Append(",Title");
            sb.Append(",Gender");
            sb.Append(",Forename 1");
            sb.Append(",Forename 2");
            sb.Append(",Surname");
            sb.Append(",Date of Birth");
            sb.Append(",National Insurance Number");
            sb.Append(",Unique Identifier");
            sb.Append(",Address 1");
            sb.Append(",Address 2");
            sb.Append(",Address 3");
            sb.Append(",Address 4");
            sb.Append(",Address 5");
            sb.Append(",Home Phone Number");
            sb.Append(",Mobile Phone Number");
            sb.Append(",Personal Email Address");
            sb.Append(",Date Employment Started");
            sb.Append(",Starter/Leaver Flag");
            sb.Append(",Employment Ended ");
            sb.Append(",AE Worker Group");
            sb.Append(",AE Status");
            sb.Append(",AE Date");
            sb.Append(",Scheme Join Date");
            sb.Append(",Opt Out Date");
            sb.Append(",Opt In Date");
            sb.Append(",Total Earnings Per PRP");
            sb.Append(",Pensionable Earnings Per PRP");
            sb.Append(",Employer Pension Contribution");
            sb.Append(",Employee Pension Contribution");
            sb.Append(",Missing/Partial Pension Code");
            sb.Append(",EAC/ELC Premium");
            sb.Append(",Date AE Information Received");
        }
    }
}
