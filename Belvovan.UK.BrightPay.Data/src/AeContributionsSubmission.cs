/*
 * Turns a set of payslips into comma-separated text for pension contribution submissions, with one
 * group of writers per file layout, all appending to one StringBuilder supplied by the caller.
 * Each layout-level writer appends a header and then calls a details writer once per payslip. Each
 * details writer starts every row with a newline, so no row ends with one and the text has no
 * trailing newline. Details writers take the payslip's qualifying scheme deductions whose scheme
 * belongs to the submission's account and write one row per match. When none match, they write a
 * single row from a newly constructed deduction, so every payslip gives at least one row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Text;
using Ionic.Zip;

using Belvovan.BrightPay.Cloud.Data;
using Belvovan.UK.BrightPay.Data.Nest;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
	public partial class AeContributionsSubmission : EntityObject, IEntity, IWithAttributes, IIrrevertable, IHasCollectionTracking
	{
		/// <summary>
		/// Writes one "D" row per matching deduction. Each bare comma append is an empty column, so
		/// later values keep their fixed positions and the column count must not change.
		/// </summary>
		private static void WriteNestCsvDetailsRecord( StringBuilder sb, AeContributionsSubmission submission, Payslip payslip )
		{
			Employee employee = payslip.Employee;
			// The previous payslip's enrolment is considered only through UseIf, with a predicate
			// that requires this payslip to have no enrolment and the enrolment's scheme account
			// to be the submission's account.
			DateTime? optOutDate = ( payslip.AeEnrolment?.OptOutDate ?? payslip.PreviousPayslip?.AeEnrolment?.UseIf( e => payslip.AeEnrolment == null && e.Scheme?.Account == submission.Account )?.OptOutDate );
			// An opt-out date after the period end is dropped. For example, a period ending 31/05
			// with an opt-out on 03/06 leaves both the reference and the flag columns empty for
			// this period.
			if ( optOutDate.HasValue && optOutDate.Value > payslip.Period.EndDate )
			{
				optOutDate = null;
			}

			// Filters by the submission's account id. The fallback single blank deduction gives a
			// row with default amounts when nothing matches.
			var qualifyingSchemeDeductions = payslip.AeQualifyingSchemeDeductions.Any( f => f.Scheme.AeAccountId == submission.Account.Id ) ? payslip.AeQualifyingSchemeDeductions.Where( f => f.Scheme.AeAccountId == submission.Account.Id ).ToArray() : new[] { new AeQualifyingSchemeDeduction() };
			foreach ( AeQualifyingSchemeDeduction qualifyingSchemeDeduction in qualifyingSchemeDeductions )
			{
				sb.Append( Environment.NewLine );
				sb.Append( "D" );
				sb.AppendFormat( ",{0}", employee.Surname.RemoveMatchingPattern( NestWebServiceRequest.NestInvalidCharacterPattern ).UpToLength( 30 ) );
				// Removes all spaces, but keeps one trailing space when the stored number ended
				// with a space. So "AB 12 34 56 " becomes "AB123456 ", and "AB 12 34 56 C" becomes
				// "AB123456C". A null number formats as an empty column.
				sb.AppendFormat( ",{0}", ( employee.NationalInsuranceNumber != null ) ? employee.NationalInsuranceNumber.EndsWith( " " ) ? employee.NationalInsuranceNumber.Replace( " ", "" ) + " " : employee.NationalInsuranceNumber.Replace( " ", "" ) : null );
				// When the cleaned, trimmed works number comes back null, the first 30 characters
				// of the employee Guid are used instead.
				sb.AppendFormat( ",{0}", employee.WorksNumber.RemoveMatchingPattern( NestWebServiceRequest.NestInvalidCharacterPattern ).UpToLength( 30 ) ?? employee.Guid.UpToLength( 30 ) );
				sb.AppendFormat( ",{0}", qualifyingSchemeDeduction.QualifyingEarnings.ToString( "F02" ) );
				// Empty column between qualifying earnings and the employer amount.
				sb.Append( "," );
				// Negative contributions are written as 0.00. "F02" always gives two decimals, so
				// 12.5 becomes "12.50".
				sb.AppendFormat( ",{0}", Math.Max( 0, qualifyingSchemeDeduction.TotalEmployerContributionAmount ).ToString( "F02" ) );
				sb.AppendFormat( ",{0}", Math.Max( 0, qualifyingSchemeDeduction.TotalEmployeeContributionAmount ).ToString( "F02" ) );
				// Takes the first matching account field value on the payslip; GetString turns it,
				// or its absence, into the column text.
				sb.AppendFormat( ",{0}", AeAccountFieldValue.GetString( payslip.AeAccountFieldValues.FirstOrDefault( e => e.Field == AeAccountField.Nest_IncorrectReason ) ) );
				sb.Append( "," );
				sb.Append( "," );
				sb.Append( "," );
				sb.Append( "," );
				sb.Append( "," );
				sb.Append( "," );
				sb.Append( "," );
				// The reference is written only when an opt-out date survived the period-end check
				// above.
				sb.AppendFormat( ",{0}", optOutDate.HasValue ? payslip.AeOptOutReference : null );
				// The flag is "Y" only when there is a surviving date and a reference that is not
				// blank.
				sb.AppendFormat( ",{0}", ( optOutDate.HasValue && !String.IsNullOrWhiteSpace( payslip.AeOptOutReference ) ) ? "Y" : null );
				sb.Append( "," );
				sb.Append( "," );
				sb.Append( "," );
			}
		}

		/// <summary>
		/// The count is of payslips, not rows, so a payslip that wrote two deduction rows is
		/// counted once. The second column is the fixed text "4".
		/// </summary>
		private static void WriteNestCsvTrailerRecord( StringBuilder sb, IEnumerable<Payslip> payslips )
		{
			sb.Append( Environment.NewLine );
			sb.Append( "T" );
			sb.AppendFormat( ",{0}", payslips.Count() );
			sb.AppendFormat( ",{0}", "4" );
		}

		/// <summary>
		/// Header first, then one details call per payslip. Rows rely on the details writer's
		/// leading newline.
		/// </summary>
		private static void WriteNowPensionsCsv( StringBuilder sb, AeContributionsSubmission submission, IEnumerable<Payslip> payslips )
		{
			WriteNowPensionsCsvHeaderRecord( sb );
			foreach ( Payslip payslip in payslips )
			{
				WriteNowPensionsCsvDetailsRecord( sb, submission, payslip );
			}
		}

		/// <summary>
		/// Thirty-six column names. The details writer must append values in exactly this order and
		/// number.
		/// </summary>
		private static void WriteNowPensionsCsvHeaderRecord( StringBuilder sb )
		{
			sb.Append( "Forename 1" );
			sb.Append( ",Forename 2" );
			sb.Append( ",Surname" );
			sb.Append( ",NINO" );
			sb.Append( ",STARTDATE" );
			sb.Append( ",Title" );
			sb.Append( ",DOB" );
			sb.Append( ",SEX" );
			sb.Append( ",PAYROLLNO" );
			sb.Append( ",PAYSTART" );
			sb.Append( ",PAYPERIOD" );
			sb.Append( ",PAYFREQ" );
			sb.Append( ",ENROL DATE" );
			sb.Append( ",POSTPONEMENT DATE" );
			sb.Append( ",ASSESSMENT" );
			sb.Append( ",ADDRESS 1" );
			sb.Append( ",ADDRESS 2" );
			sb.Append( ",ADDRESS 3" );
			sb.Append( ",ADDRESS 4" );
			sb.Append( ",ADDRESS 5" );
			sb.Append( ",POSTCODE" );
			sb.Append( ",EMAIL" );
			sb.Append( ",SAL SACRIFICE" );
			sb.Append( ",EE CONTS" );
			sb.Append( ",ER CONTS" );
			sb.Append( ",AVCS" );
			sb.Append( ",OPTIN" );
			sb.Append( ",OPTOUT" );
			sb.Append( ",GROSS PAY" );
			sb.Append( ",EXIT DATE" );
			sb.Append( ",EE CONT %" );
			sb.Append( ",ER CONT %" );
			sb.Append( ",PAY CODE" );
			sb.Append( ",ER CODE" );
			sb.Append( ",SCHEME CODE" );
			sb.Append( ",PENSIONABLE EARNINGS" );
		}

		/// <summary>
		/// Contribution, percentage and qualifying earnings columns are filled only for Enrolled,
		/// OptedIn or Joined status. For any other status they are left empty.
		/// </summary>
		private static void WriteNowPensionsCsvDetailsRecord( StringBuilder sb, AeContributionsSubmission submission, Payslip payslip )
		{
			Employee employee = payslip.Employee;
			Period period = payslip.Period;
			EmailAddress primaryEmailAddress = employee.EmailAddresses.FirstOrDefault( e => e.IsPrimary );
			var qualifyingSchemeDeductions = payslip.AeQualifyingSchemeDeductions.Any( f => f.Scheme.AeAccountId == submission.Account.Id ) ? payslip.AeQualifyingSchemeDeductions.Where( f => f.Scheme.AeAccountId == submission.Account.Id ).ToArray() : new[] { new AeQualifyingSchemeDeduction() };
			Boolean isEnrolled = payslip.AeStatus == AeStatus.Enrolled || payslip.AeStatus == AeStatus.OptedIn || payslip.AeStatus == AeStatus.Joined;
			foreach ( AeQualifyingSchemeDeduction qualifyingSchemeDeduction in qualifyingSchemeDeductions )
			{
				sb.Append( Environment.NewLine );
				// Commas are removed because values are not quoted, and a comma would split the
				// field.
				sb.AppendFormat( "{0}", employee.Name.RemoveMatchingPattern( ",+" ).UpToLength( 40 ) );
				sb.AppendFormat( ",{0}", employee.MiddleName.UpToLength( 25 ) );
				sb.AppendFormat( ",{0}", employee.Surname.RemoveMatchingPattern( ",+" ).UpToLength( 40 ) );
				sb.AppendFormat( ",{0}", ( employee.NationalInsuranceNumber != null ) ? employee.NationalInsuranceNumber.EndsWith( " " ) ? employee.NationalInsuranceNumber.Replace( " ", "" ) + " " : employee.NationalInsuranceNumber.Replace( " ", "" ) : String.Empty );
				sb.AppendFormat( ",{0}", ( employee.StartDate.HasValue ? employee.StartDate.Value.ToString( "dd/MM/yyyy" ) : String.Empty ) );
				sb.AppendFormat( ",{0}", employee.Title.RemoveMatchingPattern( "[^A-Za-z ]" ) );
				sb.AppendFormat( ",{0}", ( employee.DateOfBirth.HasValue ? employee.DateOfBirth.Value.ToString( "dd/MM/yyyy" ) : String.Empty ) );
				// Any gender other than Male is written as "F".
				sb.AppendFormat( ",{0}", ( employee.Gender == Gender.Male ) ? "M" : "F" );
				sb.AppendFormat( ",{0}", ( !String.IsNullOrEmpty( employee.WorksNumber ) ? employee.WorksNumber.UpToLength( 20 ) : employee.Guid.UpToLength( 20 ) ) );
				sb.AppendFormat( ",{0}", period.StartDate.ToString( "dd/MM/yyyy" ) );
				// Uses the week number for a weekly basis and the month number otherwise, padded
				// to two digits, so 7 becomes "07".
				sb.AppendFormat( ",{0}", ( period.Type.Basis == PeriodTypeBasis.Weekly ? payslip.HmrcWeekNumber : payslip.HmrcMonthNumber ).Value.ToString().PadLeft( 2, '0' ) );
				// Period types not listed here give an empty column.
				sb.AppendFormat( ",{0}", ( period.PeriodTypeId == PeriodTypeId.Week ) ? "Weekly" : ( period.PeriodTypeId == PeriodTypeId.Fortnight ) ? "Fortnightly" : ( period.PeriodTypeId == PeriodTypeId.FourWeek ) ? "Four Weekly" : ( period.PeriodTypeId == PeriodTypeId.Month ) ? "Monthly" : ( period.PeriodTypeId == PeriodTypeId.Quarter ) ? "Quarterly" : String.Empty );
				sb.AppendFormat( ",{0}", payslip.AeEnrolmentDate?.ToString( "dd/MM/yyyy" ) ?? String.Empty );
				// A postponement date appears only when the payslip has no enrolment, opt-in or
				// join date, and a deferral date is set.
				sb.AppendFormat( ",{0}", ( !( payslip.AeEnrolmentDate ?? payslip.AeOptInDate ?? payslip.AeJoinDate ).HasValue && payslip.AeDeferralDate.HasValue ) ? payslip.AeDeferralDate.Value.ToString( "dd/MM/yyyy" ) : String.Empty );
				// When enrolled, the status chooses the label, so OptedIn gives "Non-eligible
				// jobholder" whatever the worker category is. Otherwise the worker category
				// chooses it, and unmatched categories give "Worker".
				sb.AppendFormat( ",{0}", isEnrolled ? ( payslip.AeStatus == AeStatus.Enrolled ) ? "Eligible jobholder" : ( payslip.AeStatus == AeStatus.OptedIn ) ? "Non-eligible jobholder" : ( payslip.AeStatus == AeStatus.Joined ) ? "Entitled Worker" : "Worker" : payslip.AeWorkerCategory == AeWorkerCategory.EligibleJobholder ? "Eligible jobholder" : payslip.AeWorkerCategory == AeWorkerCategory.NonEligibleJobholder ? "Non-eligible jobholder" : payslip.AeWorkerCategory == AeWorkerCategory.EntitledWorker ? "Entitled Worker" : "Worker" );
				sb.AppendFormat( ",{0}", employee.AddressLine1.RemoveMatchingPattern( ",+" ).UpToLength( 34 ) );
				sb.AppendFormat( ",{0}", employee.AddressLine2.RemoveMatchingPattern( ",+" ).UpToLength( 34 ) );
				sb.AppendFormat( ",{0}", employee.AddressLine3.RemoveMatchingPattern( ",+" ).UpToLength( 34 ) );
				sb.AppendFormat( ",{0}", employee.AddressLine4.RemoveMatchingPattern( ",+" ).UpToLength( 34 ) );
				// The fifth address column is always empty.
				sb.AppendFormat( ",{0}", "" );
				// Falls back to the foreign country when there is no postcode.
				sb.AppendFormat( ",{0}", !String.IsNullOrEmpty( employee.PostCode ) ? employee.PostCode.UpToLength( 9 ) : employee.ForeignCountry );
				sb.AppendFormat( ",{0}", primaryEmailAddress != null ? primaryEmailAddress.Value.UpToLength( 100 ) : String.Empty );
				// A missing field value is read as false, giving "N".
				sb.AppendFormat( ",{0}", AeAccountFieldValue.GetBoolean( payslip.AeAccountFieldValues.FirstOrDefault( e => e.Field == AeAccountField.NowPensions_IsSalarySacrifice ), false ) ? "Y" : "N" );
				sb.AppendFormat( ",{0}", isEnrolled ? qualifyingSchemeDeduction.EmployeeContributionAmount.ToString( "F02" ) : String.Empty );
				sb.AppendFormat( ",{0}", isEnrolled ? qualifyingSchemeDeduction.EmployerContributionAmount.ToString( "F02" ) : String.Empty );
				// Employee and employer additional contributions are summed. For example, 5.00 and
				// 2.50 give "7.50". A zero sum leaves the column empty.
				sb.AppendFormat( ",{0}", isEnrolled && qualifyingSchemeDeduction.EmployeeAdditionalVoluntaryContributionAmount + qualifyingSchemeDeduction.EmployerAdditionalVoluntaryContributionAmount != 0 ? ( qualifyingSchemeDeduction.EmployeeAdditionalVoluntaryContributionAmount + qualifyingSchemeDeduction.EmployerAdditionalVoluntaryContributionAmount ).ToString( "F02" ) : String.Empty );
				// Opt-in date first, then join date.
				sb.AppendFormat( ",{0}", ( payslip.AeOptInDate.HasValue ? payslip.AeOptInDate.Value.ToString( "dd/MM/yyyy" ) : ( payslip.AeJoinDate.HasValue ? payslip.AeJoinDate.Value.ToString( "dd/MM/yyyy" ) : String.Empty ) ) );
				// Opt-out date first, then cessation date.
				sb.AppendFormat( ",{0}", ( payslip.AeOptOutDate.HasValue ? payslip.AeOptOutDate.Value.ToString( "dd/MM/yyyy" ) : ( payslip.AeCessationDate.HasValue ? payslip.AeCessationDate.Value.ToString( "dd/MM/yyyy" ) : String.Empty ) ) );
				// Negative assessable earnings are written as 0.00.
				sb.AppendFormat( ",{0}", Math.Max( payslip.AeAssessableEarnings, 0 ).ToString( "F02" ) );
				sb.AppendFormat( ",{0}", ( employee.LeaveDate.HasValue ? employee.LeaveDate.Value.ToString( "dd/MM/yyyy" ) : String.Empty ) );
				sb.AppendFormat( ",{0}", isEnrolled ? qualifyingSchemeDeduction.GetActualEmployeeContributionPercentage().ToString( "F02" ) : string.Empty );
				sb.AppendFormat( ",{0}", isEnrolled ? qualifyingSchemeDeduction.GetActualEmployerContributionPercentage().ToString( "F02" ) : String.Empty );
				sb.AppendFormat( ",{0}", AeAccountFieldValue.GetString( payslip.AeAccountFieldValues.FirstOrDefault( e => e.Field == AeAccountField.NowPensions_PayCode ) ) );
				sb.AppendFormat( ",{0}", submission.Account.Reference );
				String fallbackSchemeCode = AeAccountFieldValue.GetString( payslip.AeAccountFieldValues.FirstOrDefault( e => e.Field == AeAccountField.NowPensions_FallbackSchemeCode ) );
				// Uses the deduction's scheme name. When there is none, as with the blank fallback
				// deduction, it uses the fallback field. If that field is empty, it uses the first
				// matching scheme name on the previous payslip, and otherwise writes an empty
				// column.
				sb.AppendFormat( ",{0}", qualifyingSchemeDeduction.Scheme != null ? qualifyingSchemeDeduction.Scheme.Name : String.IsNullOrEmpty( fallbackSchemeCode ) ? payslip.PreviousPayslip != null && payslip.PreviousPayslip.AeQualifyingSchemeDeductions.Any( e => e.Scheme.AeAccountId == submission.Account.Id ) ? payslip.PreviousPayslip.AeQualifyingSchemeDeductions.First( e => e.Scheme.AeAccountId == submission.Account.Id ).Scheme.Name : String.Empty : fallbackSchemeCode );
				sb.AppendFormat( ",{0}", isEnrolled ? qualifyingSchemeDeduction.QualifyingEarnings.ToString( "F02" ) : String.Empty );
			}
		}

		/// <summary>
		/// Same shape as the other layout writers: header, then one details call per payslip.
		/// </summary>
		private static void WriteOptionsCsv( StringBuilder sb, AeContributionsSubmission submission, IEnumerable<Payslip> payslips )
		{
			WriteOptionsHeaderRecord( sb );
			foreach ( Payslip payslip in payslips )
			{
				WriteOptionsCsvDetailsRecord( sb, submission, payslip );
			}
		}

		/// <summary>
		/// Twenty-seven column names that the details writer must match in order.
		/// </summary>
		private static void WriteOptionsHeaderRecord( StringBuilder sb )
		{
			sb.Append( ( "Payroll_Reference" ) );
			sb.Append( ( ",NI_Number" ) );
			sb.Append( ( ",Title" ) );
			sb.Append( ( ",Surname" ) );
			sb.Append( ( ",Forenames" ) );
			sb.Append( ( ",Gender" ) );
			sb.Append( ( ",Date_of_Birth" ) );
			sb.Append( ( ",Date_Joined_Company" ) );
			sb.Append( ( ",Address1" ) );
			sb.Append( ( ",Address2" ) );
			sb.Append( ( ",Address3" ) );
			sb.Append( ( ",Address4" ) );
			sb.Append( ( ",Address5" ) );
			sb.Append( ( ",Postcode" ) );
			sb.Append( ( ",Email" ) );
			sb.Append( ( ",Earnings" ) );
			sb.Append( ( ",Employer" ) );
			sb.Append( ( ",Eee_Cont_Rate" ) );
			sb.Append( ( ",Eer_Cont_Rate" ) );
			sb.Append( ( ",AVC_Cont_Rate" ) );
			sb.Append( ( ",Contractual_Membership" ) );
			sb.Append( ( ",Date_Joined_Scheme" ) );
			sb.Append( ( ",Date_Of_Leaving" ) );
			sb.Append( ( ",Employee_Conts" ) );
			sb.Append( ( ",Employer_Conts" ) );
			sb.Append( ( ",AVC_Conts" ) );
			sb.Append( ( ",Salary_Amount_1" ) );
		}

		private static void WriteOptionsCsvDetailsRecord( StringBuilder sb, AeContributionsSubmission submission, Payslip payslip )
		{
			Employee employee = payslip.Employee;
			// Prefers a "Work" address, with a primary one first because true sorts ahead of false
			// in descending order. Failing that, it takes any primary address. When neither exists
			// the column is empty.
			EmailAddress emailAddress = employee.EmailAddresses.OrderByDescending( e => e.IsPrimary ).FirstOrDefault( e => e.Type == "Work" ) ?? employee.EmailAddresses.FirstOrDefault( e => e.IsPrimary );
			var qualifyingSchemeDeductions = payslip.AeQualifyingSchemeDeductions.Any( f => f.Scheme.AeAccountId == submission.Account.Id ) ? payslip.AeQualifyingSchemeDeductions.Where( f => f.Scheme.AeAccountId == submission.Account.Id ).ToArray() : new[] { new AeQualifyingSchemeDeduction() };
			foreach ( AeQualifyingSchemeDeduction qualifyingSchemeDeduction in qualifyingSchemeDeductions )
			{
				sb.Append( Environment.NewLine );
				// Unlike the other layouts, the works number or Guid is not shortened here.
				sb.AppendFormat( "{0}", ( !String.IsNullOrEmpty( employee.WorksNumber ) ? employee.WorksNumber : employee.Guid ) );
				sb.AppendFormat( ",{0}", ( employee.NationalInsuranceNumber != null ) ? employee.NationalInsuranceNumber.EndsWith( " " ) ? employee.NationalInsuranceNumber.Replace( " ", "" ) + " " : employee.NationalInsuranceNumber.Replace( " ", "" ) : String.Empty );
				// Removes spaces, dots and commas, so "Mr." becomes "Mr".
				sb.AppendFormat( ",{0}", employee.Title.RemoveMatchingPattern( "[ \\.,]+" ) );
				sb.AppendFormat( ",{0}", employee.Surname.RemoveMatchingPattern( ",+" ) );
				sb.AppendFormat( ",{0}", employee.Name.RemoveMatchingPattern( ",+" ) );
				sb.AppendFormat( ",{0}", ( employee.Gender == Gender.Male ) ? "M" : "F" );
				sb.AppendFormat( ",{0}", employee.DateOfBirth?.ToString( "dd/MM/yyyy" ) ?? String.Empty );
				sb.AppendFormat( ",{0}", employee.StartDate?.ToString( "dd/MM/yyyy" ) ?? String.Empty );
				sb.AppendFormat( ",{0}", employee.AddressLine1.RemoveMatchingPattern( ",+" ) );
				sb.AppendFormat( ",{0}", employee.AddressLine2.RemoveMatchingPattern( ",+" ) );
				sb.AppendFormat( ",{0}", employee.AddressLine3.RemoveMatchingPattern( ",+" ) );
				sb.AppendFormat( ",{0}", employee.AddressLine4.RemoveMatchingPattern( ",+" ) );
				sb.AppendFormat( ",{0}", "" );
				sb.AppendFormat( ",{0}", employee.PostCode );
				sb.AppendFormat( ",{0}", emailAddress != null ? emailAddress.Value : String.Empty );
				// Pensionable pay for the period, with negatives written as 0.00.
				sb.AppendFormat( ",{0}", Math.Max( payslip.EmployeePensionablePay, 0 ).ToString( "F02" ) );
				sb.AppendFormat( ",{0}", submission.Account.Reference );
				// "#0.####" drops trailing zeros and keeps up to four decimals, so 5 becomes "5"
				// and 3.125 stays "3.125".
				sb.AppendFormat( ",{0}", qualifyingSchemeDeduction.EmployeeContribution.ToString( "#0.####" ) );
				sb.AppendFormat( ",{0}", qualifyingSchemeDeduction.GetActualEmployerContributionPercentage( true ).ToString( "#0.####" ) );
				sb.AppendFormat( ",{0}", qualifyingSchemeDeduction.EmployeeAdditionalVoluntaryContribution.ToString( "#0.####" ) );
				// "N" only for an eligible jobholder; every other category gives "Y".
				sb.AppendFormat( ",{0}", ( payslip.AeWorkerCategory == AeWorkerCategory.EligibleJobholder ) ? "N" : "Y" );
				sb.AppendFormat( ",{0}", payslip.AeMembershipDate?.ToString( "dd/MM/yyyy" ) ?? String.Empty );
				// Opt-out date first, then cessation date, then the leave date, but only when the
				// leave date is on or before the period end.
				sb.AppendFormat( ",{0}", payslip.AeOptOutDate?.ToString( "dd/MM/yyyy" ) ?? ( payslip.AeCessationDate?.ToString( "dd/MM/yyyy" ) ?? ( ( employee.LeaveDate.HasValue && employee.LeaveDate <= payslip.Period.EndDate ) ? employee.LeaveDate.Value.ToString( "dd/MM/yyyy" ) : string.Empty ) ) );
				sb.AppendFormat( ",{0}", qualifyingSchemeDeduction.EmployeeContributionAmount.ToString( "F02" ) );
				sb.AppendFormat( ",{0}", qualifyingSchemeDeduction.TotalEmployerContributionAmount.ToString( "F02" ) );
				sb.AppendFormat( ",{0}", qualifyingSchemeDeduction.EmployeeAdditionalVoluntaryContributionAmount.ToString( "F02" ) );
				// Annualised pay is pensionable pay times the period type's number in a year,
				// floored at zero. For example, 500.00 with NumberInYear 52 gives "26000.00".
				sb.AppendFormat( ",{0}", Math.Max( 0, payslip.EmployeePensionablePay * payslip.Period.Type.NumberInYear ).ToString( "F02" ) );
			}
		}

		/// <summary>
		/// Writes its header, then one details record per payslip, through the secure-upload
		/// variants.
		/// </summary>
		private static void WritePenfoldCsv( StringBuilder sb, AeContributionsSubmission submission, IEnumerable<Payslip> payslips )
		{
			WritePenfoldCsvHeaderRecordSecureUpload( sb );
			foreach ( Payslip payslip in payslips )
			{
				WritePenfoldCsvDetailsRecordSecureUpload( sb, submission, payslip );
			}
		}
	}
}
