/*
 * Copies employer-level setup from an open SQLite connection to a BrightPay database into objects
 * from the cloud data model. Each method runs one SELECT against one table and walks the rows with
 * a forward-only reader. For every column it wants, it calls GetDataReaderFieldValue with the
 * reader, the column name and the target object, and adds a further name when the destination is
 * named differently from the column. ImportEmployer fills one Employer the caller supplies, while
 * each other method creates a new object per row and appends it to a list the caller owns. Every
 * method takes all it uses as arguments, and none depends on another having run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using Belvovan.BrightPay.Cloud.Client;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class BrightPayImporter : INotifyPropertyChanged, INotifyPropertyChanging
    {
        /// <summary>
        /// Copies the employer row onto the Employer passed in, so the caller creates the object
        /// and keeps it. Only the first row the query returns is used, and any further rows in the
        /// table are ignored. The connection must already be open, because ExecuteReader is called
        /// on it directly.
        /// </summary>
        private static void ImportEmployer(SQLiteConnection connection, Employer employer)
        {
            var command = connection.CreateCommand();
            // SELECT * returns every column, so the list of names below decides what gets copied.
            // A column that exists in the table but is not named here is simply skipped.
            command.CommandText = "SELECT * FROM [Employers]";
            using (var reader = command.ExecuteReader())
            {
                // Moves to the first row. Every call below reads from that same row, and nothing
                // advances the reader again before it is closed.
                reader.Read();
                GetDataReaderFieldValue(reader, "Guid", employer);
                // Password columns are copied in their stored encrypted form; nothing in this
                // method decrypts them.
                GetDataReaderFieldValue(reader, "EncryptedPassword", employer);
                GetDataReaderFieldValue(reader, "IsRandomlyGenerated", employer);
                GetDataReaderFieldValue(reader, "Name", employer);
                GetDataReaderFieldValue(reader, "TradeName", employer);
                GetDataReaderFieldValue(reader, "AddressLine1", employer);
                GetDataReaderFieldValue(reader, "AddressLine2", employer);
                GetDataReaderFieldValue(reader, "AddressLine3", employer);
                GetDataReaderFieldValue(reader, "AddressLine4", employer);
                GetDataReaderFieldValue(reader, "PostCode", employer);
                GetDataReaderFieldValue(reader, "Country", employer);
                GetDataReaderFieldValue(reader, "Logo", employer);
                GetDataReaderFieldValue(reader, "LogoWidth", employer);
                GetDataReaderFieldValue(reader, "LogoHeight", employer);
                GetDataReaderFieldValue(reader, "LogoMimeType", employer);
                GetDataReaderFieldValue(reader, "HmrcOfficeName", employer);
                GetDataReaderFieldValue(reader, "HmrcOfficePhoneNumber", employer);
                GetDataReaderFieldValue(reader, "EmployerPayeOfficeNumber", employer);
                GetDataReaderFieldValue(reader, "EmployerPayeReferenceNumber", employer);
                GetDataReaderFieldValue(reader, "AccountsOfficeReference", employer);
                GetDataReaderFieldValue(reader, "Utr", employer);
                GetDataReaderFieldValue(reader, "CotaxReference", employer);
                GetDataReaderFieldValue(reader, "BacsServiceUserNumber", employer);
                GetDataReaderFieldValue(reader, "IsZeroPayTaxRefundWithheld", employer);
                GetDataReaderFieldValue(reader, "IsSmallEmployersRelief", employer);
                GetDataReaderFieldValue(reader, "PayrollGivingReference", employer);
                GetDataReaderFieldValue(reader, "HmrcSenderType", employer);
                GetDataReaderFieldValue(reader, "HmrcSenderId", employer);
                GetDataReaderFieldValue(reader, "EncryptedHmrcPassword", employer);
                GetDataReaderFieldValue(reader, "HmrcCisSenderType", employer);
                GetDataReaderFieldValue(reader, "HmrcCisSenderId", employer);
                GetDataReaderFieldValue(reader, "EncryptedHmrcCisPassword", employer);
                GetDataReaderFieldValue(reader, "HmrcContactTitle", employer);
                GetDataReaderFieldValue(reader, "HmrcContactName", employer);
                GetDataReaderFieldValue(reader, "HmrcContactMiddleName", employer);
                GetDataReaderFieldValue(reader, "HmrcContactSurname", employer);
                GetDataReaderFieldValue(reader, "HmrcContactPhone", employer);
                GetDataReaderFieldValue(reader, "HmrcContactFax", employer);
                GetDataReaderFieldValue(reader, "HmrcContactEmail", employer);
                GetDataReaderFieldValue(reader, "IsBacsSubReferenceGenerated", employer);
                GetDataReaderFieldValue(reader, "PeriodTypeId", employer);
                GetDataReaderFieldValue(reader, "PaymentCalculationMethod", employer);
                GetDataReaderFieldValue(reader, "PaymentMethod", employer);
                GetDataReaderFieldValue(reader, "BenefitTaxAccountingMethod", employer);
                GetDataReaderFieldValue(reader, "IsMondayWorked", employer);
                GetDataReaderFieldValue(reader, "IsTuesdayWorked", employer);
                GetDataReaderFieldValue(reader, "IsWednesdayWorked", employer);
                GetDataReaderFieldValue(reader, "IsThursdayWorked", employer);
                GetDataReaderFieldValue(reader, "IsFridayWorked", employer);
                GetDataReaderFieldValue(reader, "IsSaturdayWorked", employer);
                GetDataReaderFieldValue(reader, "IsSundayWorked", employer);
                GetDataReaderFieldValue(reader, "AnnualLeaveEntitlementCalculationMethod", employer);
                GetDataReaderFieldValue(reader, "LeaveYearStartDay", employer);
                GetDataReaderFieldValue(reader, "AnnualLeaveWeeksAllowance", employer);
                GetDataReaderFieldValue(reader, "IsAnnualLeaveCarriedOver", employer);
                GetDataReaderFieldValue(reader, "AnnualLeaveWeeksAllowance", employer);
                GetDataReaderFieldValue(reader, "NumberOfAnnualLeaveDaysInYear", employer);
                GetDataReaderFieldValue(reader, "NumberOfHoursInDay", employer);
                GetDataReaderFieldValue(reader, "MinimumWageProfile", employer);
                GetDataReaderFieldValue(reader, "IsMinimumWageFlagEnabled", employer);
                GetDataReaderFieldValue(reader, "IsZeroPayTaxRefundWithheld", employer);
                GetDataReaderFieldValue(reader, "IsUsingAlternateSickPayScheme", employer);
                GetDataReaderFieldValue(reader, "AeStagingDate", employer);
                GetDataReaderFieldValue(reader, "AeReenrolmentDate", employer);
                GetDataReaderFieldValue(reader, "AeDuty", employer);
                GetDataReaderFieldValue(reader, "AeMostRecentRegistrationDate", employer);
                GetDataReaderFieldValue(reader, "AeLetterSignatory", employer);
                GetDataReaderFieldValue(reader, "AeLetterEmployerLogoDisplay", employer);
                GetDataReaderFieldValue(reader, "AeLetterEmployerNameDisplay", employer);
                GetDataReaderFieldValue(reader, "AeLetterDateDisplay", employer);
                GetDataReaderFieldValue(reader, "AeLetterPaddingLines", employer);
                GetDataReaderFieldValue(reader, "AeIsPostponementLetterFlagEnabled", employer);
                GetDataReaderFieldValue(reader, "AeIsEnrolmentLetterFlagEnabled", employer);
                GetDataReaderFieldValue(reader, "AeIsCanOptInLetterFlagEnabled", employer);
                GetDataReaderFieldValue(reader, "SubcontractorTaxPeriodTypeId", employer);
                GetDataReaderFieldValue(reader, "SubcontractorPaymentMethod", employer);
                GetDataReaderFieldValue(reader, "IsClaimingEmploymentAllowance", employer);
                GetDataReaderFieldValue(reader, "ClientContactName", employer);
                GetDataReaderFieldValue(reader, "ClientContactPhone", employer);
                GetDataReaderFieldValue(reader, "ClientContactEmail", employer);
                GetDataReaderFieldValue(reader, "ClientLabelColour", employer);
                GetDataReaderFieldValue(reader, "ClientStatus", employer);
                GetDataReaderFieldValue(reader, "ClientDueDate", employer);
                GetDataReaderFieldValue(reader, "ClientNotes", employer);
                GetDataReaderFieldValue(reader, "CloudId", employer);
                GetDataReaderFieldValue(reader, "CloudPayslipAvailability", employer);
                GetDataReaderFieldValue(reader, "CloudPayslipAvailabilityDay", employer);
                GetDataReaderFieldValue(reader, "CloudPayslipAvailabilityTime", employer);
                GetDataReaderFieldValue(reader, "P6OrP6BCodingNoticeSkipToSequenceNumber", employer);
                GetDataReaderFieldValue(reader, "P9CodingNoticeSkipToSequenceNumber", employer);
                GetDataReaderFieldValue(reader, "SL1CodingNoticeSkipToSequenceNumber", employer);
                GetDataReaderFieldValue(reader, "SL2CodingNoticeSkipToSequenceNumber", employer);
                GetDataReaderFieldValue(reader, "PayslipIsPeriodEndDateIncluded", employer);
                GetDataReaderFieldValue(reader, "PayslipIsPeriodNumberIncluded", employer);
                GetDataReaderFieldValue(reader, "PayslipIsTaxWeekNumberIncluded", employer);
                GetDataReaderFieldValue(reader, "PayslipIsTaxMonthNumberIncluded", employer);
                GetDataReaderFieldValue(reader, "PayslipIsEmployerLogoIncluded", employer);
                GetDataReaderFieldValue(reader, "PayslipIsEmployerAddressIncluded", employer);
                GetDataReaderFieldValue(reader, "PayslipIsEmployeeAddressIncluded", employer);
                GetDataReaderFieldValue(reader, "PayslipIsEmployeeMiddleNameIncluded", employer);
                // The column and the destination have different names here, so the destination
                // name is passed as the extra argument. The payment-method flag a few lines below
                // follows the same pattern.
                GetDataReaderFieldValue(reader, "PayslipIsAnnualLeaveDaysRemainingIncluded", employer, "PayslipIsAnnualLeaveRemainingIncluded");
                GetDataReaderFieldValue(reader, "PayslipIsNotionalPayIncluded", employer);
                GetDataReaderFieldValue(reader, "PayslipIsNetPayIncluded", employer);
                GetDataReaderFieldValue(reader, "PayslipIsPayDetailsIncluded", employer, "PayslipIsPaymentMethodIncluded");
                GetDataReaderFieldValue(reader, "PayslipIsPayDateIncluded", employer);
                GetDataReaderFieldValue(reader, "PayslipIsNotesIncluded", employer);
                GetDataReaderFieldValue(reader, "PayslipIsBrightPayLogoIncluded", employer);
                GetDataReaderFieldValue(reader, "PayslipIsIgnoringZeroAmounts", employer);
                GetDataReaderFieldValue(reader, "PayslipIsIgnoringZeroPayslips", employer);
                GetDataReaderFieldValue(reader, "PayslipPrintTemplate", employer);
                GetDataReaderFieldValue(reader, "PayslipExportTemplate", employer);
                GetDataReaderFieldValue(reader, "PayslipExportFileName", employer);
                GetDataReaderFieldValue(reader, "PayslipEmailTemplate", employer);
                GetDataReaderFieldValue(reader, "PayslipEmailReplyTo", employer);
                GetDataReaderFieldValue(reader, "PayslipEmailCc", employer);
                GetDataReaderFieldValue(reader, "PayslipEmailSubject", employer);
                GetDataReaderFieldValue(reader, "PayslipEmailBody", employer);
                GetDataReaderFieldValue(reader, "P60IsIgnoringUnpaidEmployees", employer);
                GetDataReaderFieldValue(reader, "P60PrintTemplate", employer);
                GetDataReaderFieldValue(reader, "P60ExportTemplate", employer);
                GetDataReaderFieldValue(reader, "P60ExportFileName", employer);
                GetDataReaderFieldValue(reader, "P60EmailTemplate", employer);
                GetDataReaderFieldValue(reader, "P60EmailSubject", employer);
                GetDataReaderFieldValue(reader, "P60EmailBody", employer);
                GetDataReaderFieldValue(reader, "SubcontractorPayslipPrintTemplate", employer);
                GetDataReaderFieldValue(reader, "SubcontractorPayslipExportTemplate", employer);
                GetDataReaderFieldValue(reader, "SubcontractorPayslipEmailTemplate", employer);
                GetDataReaderFieldValue(reader, "SubcontractorPayslipEmailSubject", employer);
                GetDataReaderFieldValue(reader, "SubcontractorPayslipEmailBody", employer);
                GetDataReaderFieldValue(reader, "SubcontractorPayslipExportFileName", employer);
                GetDataReaderFieldValue(reader, "PayslipIsPasswordProtected", employer);
                // The denomination flags that follow are read one per column, from the largest
                // note down to the smallest coin.
                GetDataReaderFieldValue(reader, "UseOneHundredPoundNotes", employer);
                GetDataReaderFieldValue(reader, "UseFiftyPoundNotes", employer);
                GetDataReaderFieldValue(reader, "UseTwentyPoundNotes", employer);
                GetDataReaderFieldValue(reader, "UseTenPoundNotes", employer);
                GetDataReaderFieldValue(reader, "UseFivePoundNotes", employer);
                GetDataReaderFieldValue(reader, "UseTwoPoundCoins", employer);
                GetDataReaderFieldValue(reader, "UseOnePoundCoins", employer);
                GetDataReaderFieldValue(reader, "UseFiftyPenceCoins", employer);
                GetDataReaderFieldValue(reader, "UseTwentyPenceCoins", employer);
                GetDataReaderFieldValue(reader, "UseTenPenceCoins", employer);
                GetDataReaderFieldValue(reader, "UseFivePenceCoins", employer);
                GetDataReaderFieldValue(reader, "UseTwoPenceCoins", employer);
                GetDataReaderFieldValue(reader, "UseOnePenceCoins", employer);
                // Runs only after every column above has been copied, so whatever it does with the
                // employer sees the fully imported values rather than a partly filled object.
                employer.OnImportFromBrightPayPreviousYear();
                // Ends the read explicitly; the using statement would also dispose the reader at
                // its closing brace.
                reader.Close();
            }
        }

        /// <summary>
        /// Builds one Department per row of Departments and appends it to the caller's list without
        /// clearing the list first. Entries already there stay, and a second call adds every
        /// department again. The query has no ORDER BY, so rows arrive in whatever order SQLite
        /// returns them.
        /// </summary>
        private static void ImportDepartments(SQLiteConnection connection, List<Department> departments)
        {
            var command = connection.CreateCommand();
            command.CommandText = "SELECT * FROM [Departments]";
            using (var reader = command.ExecuteReader())
            {
                // Read returns false once the rows run out, so an empty table adds nothing and
                // leaves the list as it was.
                while (reader.Read())
                {
                    var department = new Department();
                    // The database key goes to the destination named ImportedId instead of one
                    // named Id. Addition, deduction, hourly, daily and piece rate rows use the
                    // same mapping; bank accounts do not.
                    GetDataReaderFieldValue(reader, "Id", department, "ImportedId");
                    GetDataReaderFieldValue(reader, "Name", department);
                    departments.Add(department);
                }
                reader.Close();
            }
        }

        /// <summary>
        /// Creates one AdditionType per AdditionTypes row and copies its settings: the flags for
        /// which calculations apply to the addition, how its amount is worked out and repeated, and
        /// whether employees, subcontractors or both may use it. Like the other list importers, it
        /// only appends and keeps the query's row order.
        /// </summary>
        private static void ImportAdditionTypes(SQLiteConnection connection, List<AdditionType> additionTypes)
        {
            var command = connection.CreateCommand();
            command.CommandText = "SELECT * FROM [AdditionTypes]";
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var additionType = new AdditionType();
                    GetDataReaderFieldValue(reader, "Id", additionType, "ImportedId");
                    GetDataReaderFieldValue(reader, "Name", additionType, "Name");
                    GetDataReaderFieldValue(reader, "IsPayeDeducted", additionType);
                    GetDataReaderFieldValue(reader, "IsNationalInsuranceDeducted", additionType);
                    GetDataReaderFieldValue(reader, "IsEmployeePensionDeducted", additionType);
                    GetDataReaderFieldValue(reader, "IsEmployerPensionDeducted", additionType);
                    GetDataReaderFieldValue(reader, "IsCisDeductionDeducted", additionType);
                    GetDataReaderFieldValue(reader, "IsNotional", additionType);
                    GetDataReaderFieldValue(reader, "CalculationMethod", additionType);
                    GetDataReaderFieldValue(reader, "Amount", additionType);
                    GetDataReaderFieldValue(reader, "RepetitionMethod", additionType);
                    GetDataReaderFieldValue(reader, "IsAvailableToEmployees", additionType);
                    GetDataReaderFieldValue(reader, "IsAvailableToSubcontractors", additionType);
                    additionTypes.Add(additionType);
                }
                reader.Close();
            }
        }

        /// <summary>
        /// Works like ImportAdditionTypes, but for deductions: it makes one DeductionType per row
        /// and appends it to the caller's list. The five IsDeductedBefore columns are copied one to
        /// one, and each sets its own flag independently of the others.
        /// </summary>
        private static void ImportDeductionTypes(SQLiteConnection connection, List<DeductionType> deductionTypes)
        {
            var command = connection.CreateCommand();
            // This table name is written without brackets, unlike most queries here; SQLite
            // accepts both forms for a plain name.
            command.CommandText = "SELECT * FROM DeductionTypes";
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var deductionType = new DeductionType();
                    GetDataReaderFieldValue(reader, "Id", deductionType, "ImportedId");
                    GetDataReaderFieldValue(reader, "Name", deductionType, "Name");
                    GetDataReaderFieldValue(reader, "IsDeductedBeforePaye", deductionType);
                    GetDataReaderFieldValue(reader, "IsDeductedBeforeNationalInsurance", deductionType);
                    GetDataReaderFieldValue(reader, "IsDeductedBeforeEmployeePension", deductionType);
                    GetDataReaderFieldValue(reader, "IsDeductedBeforeEmployerPension", deductionType);
                    GetDataReaderFieldValue(reader, "IsDeductedBeforeCisDeduction", deductionType);
                    GetDataReaderFieldValue(reader, "CalculationMethod", deductionType);
                    GetDataReaderFieldValue(reader, "Amount", deductionType);
                    GetDataReaderFieldValue(reader, "RepetitionMethod", deductionType);
                    GetDataReaderFieldValue(reader, "IsAvailableToEmployees", deductionType);
                    GetDataReaderFieldValue(reader, "IsAvailableToSubcontractors", deductionType);
                    deductionTypes.Add(deductionType);
                }
                reader.Close();
            }
        }

        /// <summary>
        /// Imports only the hourly rates the query's filter keeps, and appends each as a new
        /// HourlyRate. A row is kept when EmployeeId is NULL. It is also kept when EmployeeId names
        /// an employee who is not marked deceased and who either has no leave date or left on or
        /// after Constants.StartOfPayrollCalendar. For example, a rate tied to an employee with
        /// IsDeceased = 1 is skipped even if LeaveDate is NULL. A rate with a NULL EmployeeId is
        /// always kept.
        /// </summary>
        private static void ImportHourlyRates(SQLiteConnection connection, List<HourlyRate> hourlyRates)
        {
            var command = connection.CreateCommand();
            // The start date is written into the SQL text in yyyy-MM-dd form, and LeaveDate is
            // compared against that text. The result follows calendar order only when LeaveDate is
            // stored in the same year-month-day text layout. An EmployeeId that matches no row in
            // Employees fails the IN test, so such a rate is dropped too.
            command.CommandText = String.Format("SELECT * FROM HourlyRates WHERE (EmployeeId IS NULL OR EmployeeId IN (SELECT [Id] FROM [Employees] WHERE IsDeceased = 0 AND (Employees.LeaveDate IS NULL OR Employees.LeaveDate >= '{0:yyyy-MM-dd}')))", Constants.StartOfPayrollCalendar);
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var hourlyRate = new HourlyRate();
                    GetDataReaderFieldValue(reader, "Id", hourlyRate, "ImportedId");
                    GetDataReaderFieldValue(reader, "Guid", hourlyRate);
                    // EmployeeId and SubcontractorId are both copied as stored, so each rate keeps
                    // whichever owner its row names. The filter above looks only at EmployeeId.
                    GetDataReaderFieldValue(reader, "EmployeeId", hourlyRate);
                    GetDataReaderFieldValue(reader, "SubcontractorId", hourlyRate);
                    GetDataReaderFieldValue(reader, "Rate", hourlyRate);
                    GetDataReaderFieldValue(reader, "Description", hourlyRate);
                    GetDataReaderFieldValue(reader, "IsOvertime", hourlyRate);
                    GetDataReaderFieldValue(reader, "IsAvailableToEmployees", hourlyRate);
                    GetDataReaderFieldValue(reader, "IsAvailableToSubcontractors", hourlyRate);
                    hourlyRates.Add(hourlyRate);
                }
                reader.Close();
            }
        }

    /// <summary>
    /// Uses the same approach and filter as ImportHourlyRates, applied to the DailyRates table.
    /// Rates with no EmployeeId are kept. Employee rates are kept only for employees who are not
    /// deceased and whose leave date is missing or not before Constants.StartOfPayrollCalendar.
    /// Each kept row becomes a new DailyRate appended to the caller's list.
    /// </summary>
    private static void ImportDailyRates(SQLiteConnection connection, List<DailyRate> dailyRates)
        {
            var command = connection.CreateCommand();
            // Each rate method holds its own copy of this query. A change to which employees count
            // as current has to be made in both places to keep hourly and daily rates in step.
            command.CommandText = String.Format("SELECT * FROM DailyRates WHERE (EmployeeId IS NULL OR EmployeeId IN (SELECT [Id] FROM [Employees] WHERE IsDeceased = 0 AND (Employees.LeaveDate IS NULL OR Employees.LeaveDate >= '{0:yyyy-MM-dd}')))", Constants.StartOfPayrollCalendar);
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var dailyRate = new DailyRate();
                    GetDataReaderFieldValue(reader, "Id", dailyRate, "ImportedId");
                    GetDataReaderFieldValue(reader, "Guid", dailyRate);
                    GetDataReaderFieldValue(reader, "EmployeeId", dailyRate);
                    GetDataReaderFieldValue(reader, "SubcontractorId", dailyRate);
                    GetDataReaderFieldValue(reader, "Rate", dailyRate);
                    GetDataReaderFieldValue(reader, "Description", dailyRate);
                    GetDataReaderFieldValue(reader, "IsOvertime", dailyRate);
                    GetDataReaderFieldValue(reader, "IsAvailableToEmployees", dailyRate);
                    GetDataReaderFieldValue(reader, "IsAvailableToSubcontractors", dailyRate);
                    dailyRates.Add(dailyRate);
                }
                reader.Close();
            }
        }

        /// <summary>
        /// Unlike the hourly and daily rate imports, this query has no employee filter, so every
        /// row in PieceRates becomes a PieceRate in the caller's list. The three Overriding form
        /// columns and DefaultRate are copied one to one, just as stored.
        /// </summary>
        private static void ImportPieceRates(SQLiteConnection connection, List<PieceRate> pieceRates)
        {
            var command = connection.CreateCommand();
            command.CommandText = "SELECT * FROM [PieceRates]";
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var pieceRate = new PieceRate();
                    GetDataReaderFieldValue(reader, "Id", pieceRate, "ImportedId");
                    GetDataReaderFieldValue(reader, "Guid", pieceRate);
                    GetDataReaderFieldValue(reader, "Name", pieceRate);
                    GetDataReaderFieldValue(reader, "Description", pieceRate);
                    GetDataReaderFieldValue(reader, "OverridingTitleForm", pieceRate);
                    GetDataReaderFieldValue(reader, "OverridingSingularForm", pieceRate);
                    GetDataReaderFieldValue(reader, "OverridingPluralForm", pieceRate);
                    GetDataReaderFieldValue(reader, "DefaultRate", pieceRate);
                    GetDataReaderFieldValue(reader, "IsAvailableToEmployees", pieceRate);
                    GetDataReaderFieldValue(reader, "IsAvailableToSubcontractors", pieceRate);
                    pieceRates.Add(pieceRate);
                }
                reader.Close();
            }
        }

        /// <summary>
        /// Creates one BankAccount per BankAccounts row and appends it to the caller's list, in the
        /// order SQLite returns the rows. An empty table leaves the list as it was.
        /// </summary>
        private static void ImportBankAccounts(SQLiteConnection connection, List<BankAccount> bankAccounts)
        {
            var command = connection.CreateCommand();
            command.CommandText = "SELECT * FROM [BankAccounts]";
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var bankAccount = new BankAccount();
                    // Unlike the other list importers here, the key is copied under its own column
                    // name, Id, rather than sent to ImportedId.
                    GetDataReaderFieldValue(reader, "Id", bankAccount);
                    // IsPrimary is copied per row as stored. Nothing here checks how many accounts
                    // carry it, so the list may end up with no primary account, one, or several.
                    GetDataReaderFieldValue(reader, "IsPrimary", bankAccount);
                    GetDataReaderFieldValue(reader, "Bank", bankAccount);
                    GetDataReaderFieldValue(reader, "Branch", bankAccount);
                    GetDataReaderFieldValue(reader, "SortCode", bankAccount);
                    GetDataReaderFieldValue(reader, "AccountName", bankAccount);
                    GetDataReaderFieldValue(reader, "AccountNumber", bankAccount);
                    GetDataReaderFieldValue(reader, "Reference", bankAccount);
                    GetDataReaderFieldValue(reader, "BankFileTemplateName", bankAccount);
                    GetDataReaderFieldValue(reader, "UserId", bankAccount);
                    GetDataReaderFieldValue(reader, "VolumeId", bankAccount);
                    GetDataReaderFieldValue(reader, "BacsFileName", bankAccount);
                    GetDataReaderFieldValue(reader, "BacsFileNumber", bankAccount);
                    bankAccounts.Add(bankAccount);
                }
                reader.Close();
            }
        }
    }
}
