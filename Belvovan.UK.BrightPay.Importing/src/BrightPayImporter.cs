/*
 * Reads tables from an open SQLite connection and copies their column values onto payroll model
 * objects: one employer settings record, the list of departments and the list of addition types.
 * Each method runs a SELECT over a whole table, walks the rows with a data reader and hands each
 * column name, with the target object, to the shared GetDataReaderFieldValue helper. The employer
 * is a single object that the caller creates and that is filled in place. Departments and addition
 * types get one new object per row, appended to a list the caller supplies. After the employer's
 * fields are copied, its payslip and P60 email templates have older tax-year labels rewritten to
 * the current one.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq.Expressions;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Importing;

namespace Belvovan.UK.BrightPay.Importing
{
    public partial class BrightPayImporter : IImporter
    {
        /// <summary>
        /// Fills the caller's Employer in place from the first row of the Employers table, then
        /// runs the employer's own post-import hook and rewrites year labels in two email
        /// templates. Nothing is returned; the caller keeps ownership of both the connection and
        /// the employer object.
        /// </summary>
        private static void ImportEmployer(SQLiteConnection connection, Employer employer)
        {
            // The command is built on the caller's connection, which must already be open for
            // ExecuteReader to succeed.
            SQLiteCommand sqliteCommand = connection.CreateCommand();

            // SELECT * returns every column, and the calls below name the columns they want as
            // strings, so the column order in the table has no bearing on which value lands where.
            sqliteCommand.CommandText = "SELECT * FROM [Employers]";

            // The using block ties the reader's lifetime to this scope, so it is disposed even if
            // one of the field copies throws partway through.
            using (SQLiteDataReader sqliteDataReader = sqliteCommand.ExecuteReader())
            {
                // Only the first row is used. Any further rows in the table are never visited
                // because Read is called once and the reader is then closed.
                sqliteDataReader.Read();

                // Column names are plain string literals, so a renamed column or property is not
                // caught at compile time and only shows up when this method runs. Most calls pass
                // just the column name and the target object.
                GetDataReaderFieldValue(sqliteDataReader, "Guid", employer);
                GetDataReaderFieldValue(sqliteDataReader, "EncryptedPassword", employer);
                GetDataReaderFieldValue(sqliteDataReader, "IsRandomlyGenerated", employer);
                GetDataReaderFieldValue(sqliteDataReader, "Name", employer);
                GetDataReaderFieldValue(sqliteDataReader, "TradeName", employer);
                GetDataReaderFieldValue(sqliteDataReader, "AddressLine1", employer);
                GetDataReaderFieldValue(sqliteDataReader, "AddressLine2", employer);
                GetDataReaderFieldValue(sqliteDataReader, "AddressLine3", employer);
                GetDataReaderFieldValue(sqliteDataReader, "AddressLine4", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PostCode", employer);
                GetDataReaderFieldValue(sqliteDataReader, "Country", employer);
                // The logo is read together with its width, height and MIME type; these four
                // columns travel as a group onto the employer.
                GetDataReaderFieldValue(sqliteDataReader, "Logo", employer);
                GetDataReaderFieldValue(sqliteDataReader, "LogoWidth", employer);
                GetDataReaderFieldValue(sqliteDataReader, "LogoHeight", employer);
                GetDataReaderFieldValue(sqliteDataReader, "LogoMimeType", employer);
                GetDataReaderFieldValue(sqliteDataReader, "HmrcOfficeName", employer);
                GetDataReaderFieldValue(sqliteDataReader, "HmrcOfficePhoneNumber", employer);
                GetDataReaderFieldValue(sqliteDataReader, "EmployerPayeOfficeNumber", employer);
                GetDataReaderFieldValue(sqliteDataReader, "EmployerPayeReferenceNumber", employer);
                GetDataReaderFieldValue(sqliteDataReader, "AccountsOfficeReference", employer);
                GetDataReaderFieldValue(sqliteDataReader, "Crn", employer);
                GetDataReaderFieldValue(sqliteDataReader, "Utr", employer);
                GetDataReaderFieldValue(sqliteDataReader, "CotaxReference", employer);
                GetDataReaderFieldValue(sqliteDataReader, "BacsServiceUserNumber", employer);
                GetDataReaderFieldValue(sqliteDataReader, "IsBacsSubReferenceGenerated", employer);
                GetDataReaderFieldValue(sqliteDataReader, "IsZeroPayTaxRefundWithheld", employer);
                GetDataReaderFieldValue(sqliteDataReader, "IsSmallEmployersRelief", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayrollGivingReference", employer);
                GetDataReaderFieldValue(sqliteDataReader, "HmrcSenderType", employer);
                GetDataReaderFieldValue(sqliteDataReader, "HmrcSenderId", employer);
                GetDataReaderFieldValue(sqliteDataReader, "EncryptedHmrcPassword", employer);
                GetDataReaderFieldValue(sqliteDataReader, "HmrcCisSenderType", employer);
                GetDataReaderFieldValue(sqliteDataReader, "HmrcCisSenderId", employer);
                GetDataReaderFieldValue(sqliteDataReader, "EncryptedHmrcCisPassword", employer);
                GetDataReaderFieldValue(sqliteDataReader, "HmrcContactTitle", employer);
                GetDataReaderFieldValue(sqliteDataReader, "HmrcContactName", employer);
                GetDataReaderFieldValue(sqliteDataReader, "HmrcContactMiddleName", employer);
                GetDataReaderFieldValue(sqliteDataReader, "HmrcContactSurname", employer);
                GetDataReaderFieldValue(sqliteDataReader, "HmrcContactPhone", employer);
                GetDataReaderFieldValue(sqliteDataReader, "HmrcContactFax", employer);
                GetDataReaderFieldValue(sqliteDataReader, "HmrcContactEmail", employer);
                // From here on the columns cover the pay frequency, payment methods, the days of
                // the week marked as worked, and the annual leave calculation settings.
                GetDataReaderFieldValue(sqliteDataReader, "PeriodTypeId", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PaymentCalculationMethod", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PaymentMethod", employer);
                GetDataReaderFieldValue(sqliteDataReader, "BenefitTaxAccountingMethod", employer);
                GetDataReaderFieldValue(sqliteDataReader, "IsMondayWorked", employer);
                GetDataReaderFieldValue(sqliteDataReader, "IsTuesdayWorked", employer);
                GetDataReaderFieldValue(sqliteDataReader, "IsWednesdayWorked", employer);
                GetDataReaderFieldValue(sqliteDataReader, "IsThursdayWorked", employer);
                GetDataReaderFieldValue(sqliteDataReader, "IsFridayWorked", employer);
                GetDataReaderFieldValue(sqliteDataReader, "IsSaturdayWorked", employer);
                GetDataReaderFieldValue(sqliteDataReader, "IsSundayWorked", employer);
                GetDataReaderFieldValue(sqliteDataReader, "LeaveYearStartDay", employer);
                GetDataReaderFieldValue(sqliteDataReader, "AnnualLeaveEntitlementCalculationMethod", employer);
                GetDataReaderFieldValue(sqliteDataReader, "AnnualLeaveWeeksAllowance", employer);
                GetDataReaderFieldValue(sqliteDataReader, "NumberOfAnnualLeaveDaysInYear", employer);
                GetDataReaderFieldValue(sqliteDataReader, "NumberOfHoursInDay", employer);
                GetDataReaderFieldValue(sqliteDataReader, "IsAnnualLeaveCarriedOver", employer);
                GetDataReaderFieldValue(sqliteDataReader, "MinimumWageProfile", employer);
                GetDataReaderFieldValue(sqliteDataReader, "IsMinimumWageFlagEnabled", employer);
                GetDataReaderFieldValue(sqliteDataReader, "IsZeroPayTaxRefundWithheld", employer);
                GetDataReaderFieldValue(sqliteDataReader, "IsUsingAlternateSickPayScheme", employer);
                GetDataReaderFieldValue(sqliteDataReader, "IsExcludeZeroAmountsInCis300", employer);
                GetDataReaderFieldValue(sqliteDataReader, "IsWorksNumbersGenerated", employer);
                GetDataReaderFieldValue(sqliteDataReader, "WorksNumberGenerationPrefix", employer);
                GetDataReaderFieldValue(sqliteDataReader, "WorksNumberGenerationMethod", employer);
                GetDataReaderFieldValue(sqliteDataReader, "WorksNumberGenerationMinNumber", employer);
                GetDataReaderFieldValue(sqliteDataReader, "WorksNumberGenerationMinLength", employer);
                GetDataReaderFieldValue(sqliteDataReader, "WorksNumberGenerationSuffix", employer);
                // The Ae-prefixed columns are read as one block: staging and re-enrolment dates,
                // duty, and the letter layout and letter flags.
                GetDataReaderFieldValue(sqliteDataReader, "AeStagingDate", employer);
                GetDataReaderFieldValue(sqliteDataReader, "AeReenrolmentDate", employer);
                GetDataReaderFieldValue(sqliteDataReader, "AeDuty", employer);
                GetDataReaderFieldValue(sqliteDataReader, "AeMostRecentRegistrationDate", employer);
                GetDataReaderFieldValue(sqliteDataReader, "AeLetterSalutation", employer);
                GetDataReaderFieldValue(sqliteDataReader, "AeLetterSignatory", employer);
                GetDataReaderFieldValue(sqliteDataReader, "AeLetterEmployerLogoDisplay", employer);
                GetDataReaderFieldValue(sqliteDataReader, "AeLetterEmployerNameDisplay", employer);
                GetDataReaderFieldValue(sqliteDataReader, "AeLetterDateDisplay", employer);
                GetDataReaderFieldValue(sqliteDataReader, "AeLetterPaddingLines", employer);
                GetDataReaderFieldValue(sqliteDataReader, "AeIsPostponementLetterFlagEnabled", employer);
                GetDataReaderFieldValue(sqliteDataReader, "AeIsEnrolmentLetterFlagEnabled", employer);
                GetDataReaderFieldValue(sqliteDataReader, "AeIsCanOptInLetterFlagEnabled", employer);
                GetDataReaderFieldValue(sqliteDataReader, "SubcontractorTaxPeriodTypeId", employer);
                GetDataReaderFieldValue(sqliteDataReader, "SubcontractorPaymentMethod", employer);
                // Passes an extra name after the target. How that second name is used is decided
                // inside GetDataReaderFieldValue, not here.
                GetDataReaderFieldValue(sqliteDataReader, "IsClaimingEmploymentAllowance", employer, "IsEmploymentAllowancePromptEnabled");
                GetDataReaderFieldValue(sqliteDataReader, "ClientContactName", employer);
                GetDataReaderFieldValue(sqliteDataReader, "ClientContactPhone", employer);
                GetDataReaderFieldValue(sqliteDataReader, "ClientContactEmail", employer);
                GetDataReaderFieldValue(sqliteDataReader, "ClientContactNameAlt", employer);
                GetDataReaderFieldValue(sqliteDataReader, "ClientContactPhoneAlt", employer);
                GetDataReaderFieldValue(sqliteDataReader, "ClientContactEmailAlt", employer);
                GetDataReaderFieldValue(sqliteDataReader, "ClientLabelColour", employer);
                GetDataReaderFieldValue(sqliteDataReader, "ClientManager", employer);
                GetDataReaderFieldValue(sqliteDataReader, "ClientStatus", employer);
                GetDataReaderFieldValue(sqliteDataReader, "ClientDueDate", employer);
                GetDataReaderFieldValue(sqliteDataReader, "EncryptedClientPassword", employer);
                GetDataReaderFieldValue(sqliteDataReader, "ClientNotes", employer);
                // Cloud settings: an identifier, a request sequence, and an availability setting,
                // day and time for each of payslips, year-end statements and benefits statements.
                GetDataReaderFieldValue(sqliteDataReader, "CloudId", employer);
                GetDataReaderFieldValue(sqliteDataReader, "CloudRequestSequence", employer);
                GetDataReaderFieldValue(sqliteDataReader, "CloudIsLinkReminderDisabled", employer);
                GetDataReaderFieldValue(sqliteDataReader, "CloudPayslipAvailability", employer);
                GetDataReaderFieldValue(sqliteDataReader, "CloudPayslipAvailabilityDay", employer);
                GetDataReaderFieldValue(sqliteDataReader, "CloudPayslipAvailabilityTime", employer);
                GetDataReaderFieldValue(sqliteDataReader, "CloudYearEndStatementAvailability", employer);
                GetDataReaderFieldValue(sqliteDataReader, "CloudYearEndStatementAvailabilityDay", employer);
                GetDataReaderFieldValue(sqliteDataReader, "CloudYearEndStatementAvailabilityTime", employer);
                GetDataReaderFieldValue(sqliteDataReader, "CloudBenefitsStatementAvailability", employer);
                GetDataReaderFieldValue(sqliteDataReader, "CloudBenefitsStatementAvailabilityDay", employer);
                GetDataReaderFieldValue(sqliteDataReader, "CloudBenefitsStatementAvailabilityTime", employer);
                // Per-notice-type skip-to sequence numbers, one column for each coding notice type
                // listed.
                GetDataReaderFieldValue(sqliteDataReader, "P6OrP6BCodingNoticeSkipToSequenceNumber", employer);
                GetDataReaderFieldValue(sqliteDataReader, "P9CodingNoticeSkipToSequenceNumber", employer);
                GetDataReaderFieldValue(sqliteDataReader, "SL1CodingNoticeSkipToSequenceNumber", employer);
                GetDataReaderFieldValue(sqliteDataReader, "SL2CodingNoticeSkipToSequenceNumber", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PGL1CodingNoticeSkipToSequenceNumber", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PGL2CodingNoticeSkipToSequenceNumber", employer);
                // Payslip wording for each payment kind and for additions and deductions, followed
                // by the run of payslip Is...Included display flags.
                GetDataReaderFieldValue(sqliteDataReader, "PeriodPaymentDescriptionOnPayslip", employer);
                GetDataReaderFieldValue(sqliteDataReader, "DailyPaymentDescriptionOnPayslip", employer);
                GetDataReaderFieldValue(sqliteDataReader, "HourlyPaymentDescriptionOnPayslip", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PiecePaymentDescriptionOnPayslip", employer);
                GetDataReaderFieldValue(sqliteDataReader, "AdditionDescriptionOnPayslip", employer);
                GetDataReaderFieldValue(sqliteDataReader, "DeductionDescriptionOnPayslip", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsPeriodEndDateIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsPeriodNumberIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsTaxWeekEndDateIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsTaxWeekNumberIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsTaxMonthEndDateIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsTaxMonthNumberIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsEmployerLogoIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsEmployerAddressIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsEmployeeMiddleNameIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsEmployeeDateOfBirthIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsEmployeeGenderIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsEmployeeAddressIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsEmployeeWorksNumberIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsEmployeeDepartmentIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsEmployeeDirectorshipIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsEmployeeNicTableIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsEmployeeStudentLoanPlanIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsEmployeeStartDateIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsEmployeeLeaveDateIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsAnnualLeaveTakenIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsAnnualLeaveRemainingIncluded", employer);
                // Passes an extra name after the target, and that name is also the column read on
                // the line above. Keep the two calls in this order if either one changes, since
                // both refer to the same name.
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsAnnualLeaveDaysRemainingIncluded", employer, "PayslipIsAnnualLeaveRemainingIncluded");
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsAnnualLeaveBookedIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsNotionalPayIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsBenefitDescriptionIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsEmployerNicIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsEmployerYtdNicIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsEmployerPensionIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsEmployerYtdPensionIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsYtdStatutoryPayIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsNetPayIncluded", employer);
                // Another call with an extra name, again resolved by the helper rather than here.
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsPayDetailsIncluded", employer, "PayslipIsPaymentMethodIncluded");
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsPayDateIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsNotesIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsBrightPayLogoIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsIgnoringZeroAmounts", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsIgnoringZeroPayslips", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipPrintTemplate", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipExportTemplate", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipExportFileName", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipEmailTemplate", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipEmailReplyTo", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipEmailCc", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipEmailSubject", employer);
                GetDataReaderFieldValue(sqliteDataReader, "PayslipEmailBody", employer);
                // P45, P60, P11D and subcontractor document settings: which P45 parts are
                // included, plus print, export and email templates, subjects, bodies and export
                // file names.
                GetDataReaderFieldValue(sqliteDataReader, "P45IsPart1Included", employer);
                GetDataReaderFieldValue(sqliteDataReader, "P45IsPart1AIncluded", employer);
                GetDataReaderFieldValue(sqliteDataReader, "P45IsPart2Included", employer);
                GetDataReaderFieldValue(sqliteDataReader, "P45IsPart3Included", employer);
                GetDataReaderFieldValue(sqliteDataReader, "P45PrintTemplate", employer);
                GetDataReaderFieldValue(sqliteDataReader, "P45EmailTemplate", employer);
                GetDataReaderFieldValue(sqliteDataReader, "P45EmailSubject", employer);
                GetDataReaderFieldValue(sqliteDataReader, "P45EmailBody", employer);
                GetDataReaderFieldValue(sqliteDataReader, "P45ExportTemplate", employer);
                GetDataReaderFieldValue(sqliteDataReader, "P45ExportFileName", employer);
                GetDataReaderFieldValue(sqliteDataReader, "P60IsIgnoringUnpaidEmployees", employer);
                GetDataReaderFieldValue(sqliteDataReader, "P60PrintTemplate", employer);
                GetDataReaderFieldValue(sqliteDataReader, "P60ExportTemplate", employer);
                GetDataReaderFieldValue(sqliteDataReader, "P60ExportFileName", employer);
                GetDataReaderFieldValue(sqliteDataReader, "P60EmailTemplate", employer);
                GetDataReaderFieldValue(sqliteDataReader, "P60EmailSubject", employer);
                GetDataReaderFieldValue(sqliteDataReader, "P60EmailBody", employer);
                GetDataReaderFieldValue(sqliteDataReader, "P11DEmailSubject", employer);
                GetDataReaderFieldValue(sqliteDataReader, "P11DEmailBody", employer);
                GetDataReaderFieldValue(sqliteDataReader, "P11DExportFileName", employer);
                GetDataReaderFieldValue(sqliteDataReader, "SubcontractorPayslipPrintTemplate", employer);
                GetDataReaderFieldValue(sqliteDataReader, "SubcontractorPayslipExportTemplate", employer);
                GetDataReaderFieldValue(sqliteDataReader, "SubcontractorPayslipEmailTemplate", employer);
                GetDataReaderFieldValue(sqliteDataReader, "SubcontractorPayslipEmailSubject", employer);
                GetDataReaderFieldValue(sqliteDataReader, "SubcontractorPayslipEmailBody", employer);
                GetDataReaderFieldValue(sqliteDataReader, "SubcontractorPayslipExportFileName", employer);
                GetDataReaderFieldValue(sqliteDataReader, "SubcontractorP60EmailSubject", employer);
                GetDataReaderFieldValue(sqliteDataReader, "SubcontractorP60EmailBody", employer);
                GetDataReaderFieldValue(sqliteDataReader, "SubcontractorP60ExportFileName", employer);
                // After the password-protection flag, nine user-defined leave descriptions are
                // read, numbered 1 to 9.
                GetDataReaderFieldValue(sqliteDataReader, "PayslipIsPasswordProtected", employer);
                GetDataReaderFieldValue(sqliteDataReader, "UserDefinedLeave1Description", employer);
                GetDataReaderFieldValue(sqliteDataReader, "UserDefinedLeave2Description", employer);
                GetDataReaderFieldValue(sqliteDataReader, "UserDefinedLeave3Description", employer);
                GetDataReaderFieldValue(sqliteDataReader, "UserDefinedLeave4Description", employer);
                GetDataReaderFieldValue(sqliteDataReader, "UserDefinedLeave5Description", employer);
                GetDataReaderFieldValue(sqliteDataReader, "UserDefinedLeave6Description", employer);
                GetDataReaderFieldValue(sqliteDataReader, "UserDefinedLeave7Description", employer);
                GetDataReaderFieldValue(sqliteDataReader, "UserDefinedLeave8Description", employer);
                GetDataReaderFieldValue(sqliteDataReader, "UserDefinedLeave9Description", employer);
                // One flag per note and coin denomination, from one hundred pounds down to one
                // penny, all read the same way.
                GetDataReaderFieldValue(sqliteDataReader, "UseOneHundredPoundNotes", employer);
                GetDataReaderFieldValue(sqliteDataReader, "UseFiftyPoundNotes",employer);
                GetDataReaderFieldValue(sqliteDataReader, "UseTwentyPoundNotes", employer);
                GetDataReaderFieldValue(sqliteDataReader, "UseTenPoundNotes", employer);
                GetDataReaderFieldValue(sqliteDataReader, "UseFivePoundNotes", employer);
                GetDataReaderFieldValue(sqliteDataReader, "UseTwoPoundCoins", employer);
                GetDataReaderFieldValue(sqliteDataReader, "UseOnePoundCoins", employer);
                GetDataReaderFieldValue(sqliteDataReader, "UseFiftyPenceCoins", employer);
                GetDataReaderFieldValue(sqliteDataReader, "UseTwentyPenceCoins", employer);
                GetDataReaderFieldValue(sqliteDataReader, "UseTenPenceCoins", employer);
                GetDataReaderFieldValue(sqliteDataReader, "UseFivePenceCoins", employer);
                GetDataReaderFieldValue(sqliteDataReader, "UseTwoPenceCoins", employer);
                GetDataReaderFieldValue(sqliteDataReader, "UseOnePenceCoins", employer);
                // Last column copied; everything the post-import hook below sees has already been
                // filled in by this point.
                GetDataReaderFieldValue(sqliteDataReader, "PeriodSummaryColumns", employer);
                // Called once every column has been copied, so the hook works on the fully
                // imported values. It runs before the template rewrite below, so any template text
                // it sets is also subject to that rewrite.
                employer.OnImportFromBrightPayPreviousYear();

                // Builds a regular-expression alternation of two-digit "YY-YY" tax-year labels,
                // used to replace older year labels in the email templates.
                var regex = "";

                // The start year comes from the two digits at index 2 of the literal:
                // "2024/25".Substring(2, 2) is "24". The loop counts down to 13, giving 12 years:
                // 24, 23 and so on down to 13.
                for (int year = int.Parse("2024/25".Substring(2, 2)); year >= 13; year--)
                {
                    // A separator goes in only when something is already in the pattern, so there
                    // is no leading "|" and no empty alternative that would match everywhere.
                    if (regex.Length > 0)
                        regex += "|";

                    // First pass adds "(24-25)", the next adds "|(23-24)", and so on, ending with
                    // "|(13-14)". The hyphen and digits have no special meaning in a regex, so
                    // each group matches its literal text.
                    regex += $"({year}-{year + 1})";
                }

                // Regex.Replace throws on a null input, so null or empty templates are left
                // untouched. The replacement "25-26" comes from "2025/26".Substring(2) with the
                // slash changed to a hyphen. For example, "Payslip 2024-25" becomes "Payslip
                // 2025-26", because the unanchored pattern matches the "24-25" inside it, and
                // "2019-20" becomes "2025-26" through the "(19-20)" alternative.
                if (!string.IsNullOrEmpty(employer.PayslipEmailTemplate))
                    employer.PayslipEmailTemplate = System.Text.RegularExpressions.Regex.Replace(employer.PayslipEmailTemplate, regex, "2025/26".Substring(2).Replace('/', '-'));

                // Same rewrite with the same pattern and replacement, applied to the P60 email
                // template. Other templates, such as the P45 and subcontractor ones, are not
                // rewritten.
                if (!string.IsNullOrEmpty(employer.P60EmailTemplate))
                    employer.P60EmailTemplate = System.Text.RegularExpressions.Regex.Replace(employer.P60EmailTemplate, regex, "2025/26".Substring(2).Replace('/', '-'));

                // Ends the reader before the using block exits; the block's dispose still runs
                // afterwards.
                sqliteDataReader.Close();
            }
        }

        /// <summary>
        /// Appends one new Department for every row of the Departments table to the caller's list.
        /// The list is not cleared first, so calling this twice adds each department twice, and an
        /// empty table leaves the list unchanged.
        /// </summary>
        private static void ImportDepartments(SQLiteConnection connection, List<Department> departments)
        {
            SQLiteCommand sqliteCommand = connection.CreateCommand();

            // Whole table, with no filter or ordering clause, so departments are appended in
            // whatever row order SQLite returns.
            sqliteCommand.CommandText = "SELECT * FROM [Departments]";

            using (SQLiteDataReader sqliteDataReader = sqliteCommand.ExecuteReader())
            {
                // Loops until Read returns false, so zero rows means the loop body never runs and
                // nothing is added.
                while (sqliteDataReader.Read())
                {
                    // A fresh object for each row, so every list entry is independent and no
                    // values carry over from the previous row.
                    Department department = new Department();

                    // The table's Id column is read with the extra name "ImportedId", which keeps
                    // the source row's key alongside the department.
                    GetDataReaderFieldValue(sqliteDataReader, "Id", department, "ImportedId");
                    GetDataReaderFieldValue(sqliteDataReader, "Name", department);

                    // Added only after both columns are copied, so the list never holds a
                    // half-filled department unless a copy throws.
                    departments.Add(department);
                }

                // Same explicit close as in the employer import, inside the using block.
                sqliteDataReader.Close();
            }
        }

        /// <summary>
        /// Appends one new AdditionType for every row of the AdditionTypes table to the caller's
        /// list. It follows the same pattern as the department import: no clearing, one object per
        /// row, row order as returned.
        /// </summary>
        private static void ImportAdditionTypes(SQLiteConnection connection, List<AdditionType> additionTypes)
        {
            SQLiteCommand sqliteCommand = connection.CreateCommand();

            // Reads every addition type, with no filter for availability to employees or
            // subcontractors; those flags are simply copied onto each object.
            sqliteCommand.CommandText = "SELECT * FROM [AdditionTypes]";

            using (SQLiteDataReader sqliteDataReader = sqliteCommand.ExecuteReader())
            {
                // An empty table leaves the caller's list exactly as it was passed in.
                while (sqliteDataReader.Read())
                {
                    // New instance per row, so settings from one addition type cannot leak into
                    // the next.
                    AdditionType additionType = new AdditionType();

                    // As with departments, Id goes to the extra name "ImportedId", keeping each
                    // source row's key.
                    GetDataReaderFieldValue(sqliteDataReader, "Id", additionType, "ImportedId");
                    // These two calls pass an extra name equal to the column name itself, unlike
                    // the Id call above, where the two names differ.
                    GetDataReaderFieldValue(sqliteDataReader, "Guid", additionType, "Guid");
                    GetDataReaderFieldValue(sqliteDataReader, "Name", additionType, "Name");
                    GetDataReaderFieldValue(sqliteDataReader, "IsPayeDeducted", additionType);
                    GetDataReaderFieldValue(sqliteDataReader, "IsNationalInsuranceDeducted", additionType);
                    GetDataReaderFieldValue(sqliteDataReader, "IsEmployeePensionDeducted", additionType);
                    GetDataReaderFieldValue(sqliteDataReader, "IsEmployerPensionDeducted", additionType);
                    GetDataReaderFieldValue(sqliteDataReader, "IsCisDeductionDeducted", additionType);
                    GetDataReaderFieldValue(sqliteDataReader, "IsContributesToMinimumWageGross", additionType);
                    GetDataReaderFieldValue(sqliteDataReader, "IsNotional", additionType);
                    // The calculation method, amount and repetition method are read next to each
                    // other and copied as raw column values; nothing here checks them against each
                    // other.
                    GetDataReaderFieldValue(sqliteDataReader, "CalculationMethod", additionType);
                    GetDataReaderFieldValue(sqliteDataReader, "Amount", additionType);
                    GetDataReaderFieldValue(sqliteDataReader, "RepetitionMethod", additionType);
                    GetDataReaderFieldValue(sqliteDataReader, "IsAvailableToEmployees", additionType);
                    GetDataReaderFieldValue(sqliteDataReader, "IsAvailableToSubcontractors", additionType);

                    // The list owns the new object from here on; nothing else in this method keeps
                    // a reference to it.
                    additionTypes.Add(additionType);
                }

                // Closes the reader before the using block disposes it, as in the two imports
                // above.
                sqliteDataReader.Close();
            }
        }
    }
}
