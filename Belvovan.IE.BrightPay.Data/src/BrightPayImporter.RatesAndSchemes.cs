/*
 * Reads payroll rates, bank accounts, pension and savings schemes and nominal-ledger mappings from
 * an open SQLite database into lists the caller supplies. Each static method runs one SELECT and
 * reads the rows forward once. For each row it builds a new object, copies named columns into it
 * through GetDataReaderFieldValue, and appends the object to the list it was given. Hourly and
 * daily rates are limited to company-wide rows and rows for employees still relevant to the
 * payroll calendar; the other tables are read whole. Nominal-ledger items are attached to mappings
 * already in the list, so ImportNominalLedgerMappings must fill that list before
 * ImportNominalLedgerItems runs on it.
 */
namespace Belvovan.IE.BrightPay.Data
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.SQLite;
    using System.Linq;
    using Belvovan.IE.Workings;
    using Belvovan.Utilities;

    public partial class BrightPayImporter : INotifyPropertyChanged, INotifyPropertyChanging
    {
        /// <summary>
        /// Appends one HourlyRate per qualifying row to hourlyRates without clearing it, so entries
        /// already in the list stay and a second call on the same list adds the rows again. The
        /// connection must already be open, because the method only creates a command on it.
        /// </summary>
        private static void ImportHourlyRates(SQLiteConnection connection, List<HourlyRate> hourlyRates)
        {
            var sqLiteCommand = connection.CreateCommand();
            // Rows with a NULL EmployeeId are always kept. An employee's rows are kept only when
            // IsDeceased is 0 and the employee has no leave date or left on or after
            // Constants.StartOfPayrollCalendar, which is written into the SQL as a quoted
            // yyyy-MM-dd literal. A NULL IsDeceased fails the = 0 test, and an EmployeeId with no
            // Employees row finds no match in the IN subquery, so both kinds of row are dropped.
            sqLiteCommand.CommandText = string.Format("SELECT * FROM HourlyRates " +
                "WHERE (EmployeeId IS NULL OR EmployeeId IN " +
                "(SELECT [Id] " +
                "FROM [Employees] " +
                "WHERE IsDeceased = 0 AND (Employees.LeaveDate IS NULL OR Employees.LeaveDate >= '{0:yyyy-MM-dd}')))",
                Constants.StartOfPayrollCalendar);
            // Each Read moves to the next row and returns false after the last one, which ends the
            // loop. If a field copy throws partway through, the using block still disposes the
            // reader, and the rows already appended stay in the list.
            using (var sqLiteDataReader = sqLiteCommand.ExecuteReader())
            {
                while (sqLiteDataReader.Read())
                {
                    var hourlyRate = new HourlyRate();
                    // The extra argument sends the Id column into ImportedId. The three-argument
                    // calls below pass only the column name.
                    GetDataReaderFieldValue(sqLiteDataReader, "Id", hourlyRate, "ImportedId");
                    GetDataReaderFieldValue(sqLiteDataReader, "Guid", hourlyRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "EmployeeId", hourlyRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "Rate", hourlyRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "Description", hourlyRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsOvertime", hourlyRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "Code", hourlyRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsPayeDeducted", hourlyRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsEmployeePrsiDeducted", hourlyRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsEmployerPrsiDeducted", hourlyRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsUscDeducted", hourlyRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsAscDeducted", hourlyRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsPensionDeducted", hourlyRate);
                    // Only the hourly import reads IsAccrueAnnualLeave; the daily and piece-rate
                    // imports copy the same deduction flags but not this one.
                    GetDataReaderFieldValue(sqLiteDataReader, "IsAccrueAnnualLeave", hourlyRate);
                    hourlyRates.Add(hourlyRate);
                }
                sqLiteDataReader.Close();
            }
        }

        /// <summary>
        /// Works like ImportHourlyRates against the DailyRates table, with the same employee filter
        /// and the same append-only effect on dailyRates.
        /// </summary>
        private static void ImportDailyRates(SQLiteConnection connection, List<DailyRate> dailyRates)
        {
            var sqLiteCommand = connection.CreateCommand();
            // The WHERE clause is the same text as in the hourly query, so a change to which
            // employees qualify has to be made in both places.
            sqLiteCommand.CommandText = string.Format("SELECT * FROM DailyRates " +
                "WHERE (EmployeeId IS NULL OR EmployeeId IN " +
                "(SELECT [Id] " +
                "FROM [Employees] " +
                "WHERE IsDeceased = 0 AND (Employees.LeaveDate IS NULL OR Employees.LeaveDate >= '{0:yyyy-MM-dd}')))",
                Constants.StartOfPayrollCalendar);
            using (var sqLiteDataReader = sqLiteCommand.ExecuteReader())
            {
                while (sqLiteDataReader.Read())
                {
                    var dailyRate = new DailyRate();
                    GetDataReaderFieldValue(sqLiteDataReader, "Id", dailyRate, "ImportedId");
                    GetDataReaderFieldValue(sqLiteDataReader, "Guid", dailyRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "EmployeeId", dailyRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "Rate", dailyRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "Description", dailyRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsOvertime", dailyRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "Code", dailyRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsPayeDeducted", dailyRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsEmployeePrsiDeducted", dailyRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsEmployerPrsiDeducted", dailyRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsUscDeducted", dailyRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsAscDeducted", dailyRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsPensionDeducted", dailyRate);
                    dailyRates.Add(dailyRate);
                }
                sqLiteDataReader.Close();
            }
        }

        /// <summary>
        /// Reads every PieceRates row with no employee filter, in whatever order SQLite returns
        /// them, because the query has no ORDER BY.
        /// </summary>
        private static void ImportPieceRates(SQLiteConnection connection, List<PieceRate> pieceRates)
        {
            var sqLiteCommand = connection.CreateCommand();
            sqLiteCommand.CommandText = "SELECT * FROM [PieceRates]";
            using (var sqLiteDataReader = sqLiteCommand.ExecuteReader())
            {
                while (sqLiteDataReader.Read())
                {
                    var pieceRate = new PieceRate();
                    GetDataReaderFieldValue(sqLiteDataReader, "Id", pieceRate, "ImportedId");
                    GetDataReaderFieldValue(sqLiteDataReader, "Guid", pieceRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "Name", pieceRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "Description", pieceRate);
                    // The three Overriding columns are copied as stored; nothing here substitutes
                    // Name when they are empty.
                    GetDataReaderFieldValue(sqLiteDataReader, "OverridingTitleForm", pieceRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "OverridingSingularForm", pieceRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "OverridingPluralForm", pieceRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "DefaultRate", pieceRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsPayeDeducted", pieceRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsEmployeePrsiDeducted", pieceRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsEmployerPrsiDeducted", pieceRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsUscDeducted", pieceRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsAscDeducted", pieceRate);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsPensionDeducted", pieceRate);
                    pieceRates.Add(pieceRate);
                }
                sqLiteDataReader.Close();
            }
        }

        /// <summary>
        /// Reads all BankAccounts rows. Unlike the rate and scheme imports, the key column is
        /// copied into Id rather than ImportedId.
        /// </summary>
        private static void ImportBankAccounts(SQLiteConnection connection, List<BankAccount> bankAccounts)
        {
            var sqLiteCommand = connection.CreateCommand();
            sqLiteCommand.CommandText = "SELECT * FROM [BankAccounts]";
            using (var sqLiteDataReader = sqLiteCommand.ExecuteReader())
            {
                while (sqLiteDataReader.Read())
                {
                    var bankAccount = new BankAccount();
                    GetDataReaderFieldValue(sqLiteDataReader, "Id", bankAccount);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsPrimary", bankAccount);
                    GetDataReaderFieldValue(sqLiteDataReader, "Bank", bankAccount);
                    GetDataReaderFieldValue(sqLiteDataReader, "Branch", bankAccount);
                    GetDataReaderFieldValue(sqLiteDataReader, "SortCode", bankAccount);
                    GetDataReaderFieldValue(sqLiteDataReader, "AccountName", bankAccount);
                    GetDataReaderFieldValue(sqLiteDataReader, "AccountNumber", bankAccount);
                    GetDataReaderFieldValue(sqLiteDataReader, "Reference", bankAccount);
                    GetDataReaderFieldValue(sqLiteDataReader, "Iban", bankAccount);
                    GetDataReaderFieldValue(sqLiteDataReader, "Bic", bankAccount);
                    GetDataReaderFieldValue(sqLiteDataReader, "BankFileTemplateName", bankAccount);
                    GetDataReaderFieldValue(sqLiteDataReader, "SepaCreditorIdPrefix", bankAccount);
                    GetDataReaderFieldValue(sqLiteDataReader, "UserId", bankAccount);
                    GetDataReaderFieldValue(sqLiteDataReader, "VolumeId", bankAccount);
                    GetDataReaderFieldValue(sqLiteDataReader, "BacsFileName", bankAccount);
                    GetDataReaderFieldValue(sqLiteDataReader, "BacsFileNumber", bankAccount);
                    bankAccounts.Add(bankAccount);
                }

                sqLiteDataReader.Close();
            }
        }

        /// <summary>
        /// Reads all pension schemes. Three integer columns become enums through converter lambdas,
        /// and the remaining columns are copied directly.
        /// </summary>
        private static void ImportPensionSchemes(SQLiteConnection connection, List<PensionScheme> pensionSchemes)
        {
            var sqLiteCommand = connection.CreateCommand();
            sqLiteCommand.CommandText = "SELECT * FROM [PensionSchemes]";
            using (var sqLiteDataReader = sqLiteCommand.ExecuteReader())
            {
                while (sqLiteDataReader.Read())
                {
                    var pensionScheme = new PensionScheme();
                    GetDataReaderFieldValue(sqLiteDataReader, "Id", pensionScheme, "ImportedId");
                    GetDataReaderFieldValue(sqLiteDataReader, "Guid", pensionScheme);
                    // SQLite hands back integer columns boxed as long, so the lambda unboxes to
                    // long first and then casts to the enum. This works whatever the enum's
                    // underlying type is, whereas unboxing a boxed long straight to an int-based
                    // enum would throw. The cast does not check that the number is a defined
                    // member, so an unknown code becomes an unnamed enum value.
                    GetDataReaderFieldValue(sqLiteDataReader, "PensionSchemeType", pensionScheme, v => (PensionSchemeType)(long)v);
                    GetDataReaderFieldValue(sqLiteDataReader, "Name", pensionScheme);
                    GetDataReaderFieldValue(sqLiteDataReader, "AddressLine1", pensionScheme);
                    GetDataReaderFieldValue(sqLiteDataReader, "AddressLine2", pensionScheme);
                    GetDataReaderFieldValue(sqLiteDataReader, "AddressLine3", pensionScheme);
                    GetDataReaderFieldValue(sqLiteDataReader, "AddressLine4", pensionScheme);
                    GetDataReaderFieldValue(sqLiteDataReader, "Eircode", pensionScheme);
                    GetDataReaderFieldValue(sqLiteDataReader, "Phone", pensionScheme);
                    GetDataReaderFieldValue(sqLiteDataReader, "Reference", pensionScheme);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsDeductedBeforePaye", pensionScheme);
                    GetDataReaderFieldValue(sqLiteDataReader, "PaymentMethod", pensionScheme, v => (PaymentMethod)(long)v);
                    GetDataReaderFieldValue(sqLiteDataReader, "PaymentBankName", pensionScheme);
                    GetDataReaderFieldValue(sqLiteDataReader, "PaymentBankBranch", pensionScheme);
                    GetDataReaderFieldValue(sqLiteDataReader, "PaymentBankSortCode", pensionScheme);
                    GetDataReaderFieldValue(sqLiteDataReader, "PaymentBankAccountName", pensionScheme);
                    GetDataReaderFieldValue(sqLiteDataReader, "PaymentBankAccountNumber", pensionScheme);
                    GetDataReaderFieldValue(sqLiteDataReader, "PaymentBankReference", pensionScheme);
                    GetDataReaderFieldValue(sqLiteDataReader, "PaymentIban", pensionScheme);
                    GetDataReaderFieldValue(sqLiteDataReader, "PaymentBic", pensionScheme);
                    // Each contribution-type column goes through the same long-then-enum
                    // conversion and is paired with the amount column that follows it.
                    GetDataReaderFieldValue(sqLiteDataReader, "DefaultEmployeeContributionType", pensionScheme, v => (ContributionType)(long)v);
                    GetDataReaderFieldValue(sqLiteDataReader, "DefaultEmployeeContribution", pensionScheme);
                    GetDataReaderFieldValue(sqLiteDataReader, "DefaultEmployeeAdditionalVoluntaryContributionType", pensionScheme, v => (ContributionType)(long)v);
                    GetDataReaderFieldValue(sqLiteDataReader, "DefaultEmployeeAdditionalVoluntaryContribution", pensionScheme);
                    GetDataReaderFieldValue(sqLiteDataReader, "DefaultEmployerContributionType", pensionScheme, v => (ContributionType)(long)v);
                    GetDataReaderFieldValue(sqLiteDataReader, "DefaultEmployerContribution", pensionScheme);
                    pensionSchemes.Add(pensionScheme);
                }

                sqLiteDataReader.Close();
            }
        }

        /// <summary>
        /// Reads all SavingsSchemes rows and converts both contribution types the same way as the
        /// pension import.
        /// </summary>
        private static void ImportSavingsSchemes(SQLiteConnection connection, List<SavingsScheme> savingsSchemes)
        {
            var sqLiteCommand = connection.CreateCommand();
            sqLiteCommand.CommandText = "SELECT * FROM [SavingsSchemes]";
            using (var sqLiteDataReader = sqLiteCommand.ExecuteReader())
            {
                while (sqLiteDataReader.Read())
                {
                    var savingsScheme = new SavingsScheme();
                    GetDataReaderFieldValue(sqLiteDataReader, "Id", savingsScheme, "ImportedId");
                    GetDataReaderFieldValue(sqLiteDataReader, "Guid", savingsScheme);
                    GetDataReaderFieldValue(sqLiteDataReader, "Name", savingsScheme);
                    GetDataReaderFieldValue(sqLiteDataReader, "DefaultEmployeeContributionType", savingsScheme, v => (ContributionType)(long)v);
                    GetDataReaderFieldValue(sqLiteDataReader, "DefaultEmployeeContribution", savingsScheme);
                    GetDataReaderFieldValue(sqLiteDataReader, "DefaultEmployerContributionType", savingsScheme, v => (ContributionType)(long)v);
                    GetDataReaderFieldValue(sqLiteDataReader, "DefaultEmployerContribution", savingsScheme);
                    savingsSchemes.Add(savingsScheme);
                }

                sqLiteDataReader.Close();
            }
        }

        /// <summary>
        /// Keeps each mapping's key in Id, because ImportNominalLedgerItems matches items to
        /// mappings by comparing that Id with each item's NominalLedgerMappingId. Nothing is added
        /// to a mapping's Items here; only ImportNominalLedgerItems adds to it.
        /// </summary>
        private static void ImportNominalLedgerMappings(SQLiteConnection connection, List<NominalLedgerMapping> nominalLedgerMappings)
        {
            var sqLiteCommand = connection.CreateCommand();
            sqLiteCommand.CommandText = "SELECT * FROM [NominalLedgerMappings]";
            using (var sqLiteDataReader = sqLiteCommand.ExecuteReader())
            {
                while (sqLiteDataReader.Read())
                {
                    var nominalLedgerMapping = new NominalLedgerMapping();
                    GetDataReaderFieldValue(sqLiteDataReader, "Id", nominalLedgerMapping);
                    GetDataReaderFieldValue(sqLiteDataReader, "Target", nominalLedgerMapping);
                    GetDataReaderFieldValue(sqLiteDataReader, "Name", nominalLedgerMapping);
                    GetDataReaderFieldValue(sqLiteDataReader, "Rollup", nominalLedgerMapping);
                    GetDataReaderFieldValue(sqLiteDataReader, "SubmissionMethod", nominalLedgerMapping);
                    GetDataReaderFieldValue(sqLiteDataReader, "ApiCustomFieldTemplates", nominalLedgerMapping);
                    GetDataReaderFieldValue(sqLiteDataReader, "CsvCustomFieldTemplates", nominalLedgerMapping);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsTracking", nominalLedgerMapping);
                    GetDataReaderFieldValue(sqLiteDataReader, "TrackingCategoryName", nominalLedgerMapping);
                    GetDataReaderFieldValue(sqLiteDataReader, "IsAgent", nominalLedgerMapping);
                    GetDataReaderFieldValue(sqLiteDataReader, "CompanyName", nominalLedgerMapping);
                    GetDataReaderFieldValue(sqLiteDataReader, "CompanyIdentifier", nominalLedgerMapping);
                    nominalLedgerMappings.Add(nominalLedgerMapping);
                }

                sqLiteDataReader.Close();
            }
        }

        /// <summary>
        /// Reads every nominal-ledger item and adds it to the Items collection of its mapping in
        /// nominalLedgerMappings, so that list must already hold the mappings with Id set. No
        /// separate list of items is returned.
        /// </summary>
        private static void ImportNominalLedgerItems(SQLiteConnection connection, List<NominalLedgerMapping> nominalLedgerMappings)
        {
            var sqLiteCommand = connection.CreateCommand();
            sqLiteCommand.CommandText = "SELECT * FROM NominalLedgerItems";
            using (var dataReader = sqLiteCommand.ExecuteReader())
            {
                while (dataReader.Read())
                {
                    // The column value is unboxed to long for comparison with each mapping's Id,
                    // and a NULL NominalLedgerMappingId comes back as DBNull, so the cast throws
                    // InvalidCastException. With an empty list the lambda never runs and nothing
                    // is cast. The search is linear, so total cost grows with items times
                    // mappings.
                    var nominalLedgerMapping = nominalLedgerMappings.FirstOrDefault(e => e.Id == (long)dataReader["NominalLedgerMappingId"]);
                    // An item whose mapping Id is not in the list is skipped without error. With
                    // an empty list, every item is skipped.
                    if (nominalLedgerMapping == null)
                        continue;

                    var nominalLedgerItem = new NominalLedgerItem();
                    GetDataReaderFieldValue(dataReader, "Id", nominalLedgerItem);
                    GetDataReaderFieldValue(dataReader, "NominalLedgerMappingId", nominalLedgerItem);
                    GetDataReaderFieldValue(dataReader, "Type", nominalLedgerItem);
                    GetDataReaderFieldValue(dataReader, "ApiCode", nominalLedgerItem);
                    GetDataReaderFieldValue(dataReader, "ApiDescription", nominalLedgerItem);
                    GetDataReaderFieldValue(dataReader, "CsvCode", nominalLedgerItem);
                    GetDataReaderFieldValue(dataReader, "CsvDescription", nominalLedgerItem);
                    GetDataReaderFieldValue(dataReader, "IsVariation", nominalLedgerItem);
                    GetDataReaderFieldValue(dataReader, "PeriodTypeId", nominalLedgerItem);
                    // DepartmentId is stored as ImportedDepartmentId, which keeps the source
                    // database's department key on the item.
                    GetDataReaderFieldValue(dataReader, "DepartmentId", nominalLedgerItem, "ImportedDepartmentId");
                    GetDataReaderFieldValue(dataReader, "IsDirector", nominalLedgerItem);
                    GetDataReaderFieldValue(dataReader, "PeriodRateName", nominalLedgerItem);
                    GetDataReaderFieldValue(dataReader, "DailyRateName", nominalLedgerItem);
                    GetDataReaderFieldValue(dataReader, "HourlyRateName", nominalLedgerItem);
                    GetDataReaderFieldValue(dataReader, "PieceRateName", nominalLedgerItem);
                    GetDataReaderFieldValue(dataReader, "StatutorySickPayName", nominalLedgerItem);
                    GetDataReaderFieldValue(dataReader, "StatutoryPayName", nominalLedgerItem);
                    GetDataReaderFieldValue(dataReader, "AdditionName", nominalLedgerItem);
                    GetDataReaderFieldValue(dataReader, "DeductionName", nominalLedgerItem);
                    GetDataReaderFieldValue(dataReader, "PensionSchemeName", nominalLedgerItem);
                    GetDataReaderFieldValue(dataReader, "SavingsSchemeName", nominalLedgerItem);
                    // Order is copied as a plain value. Items are added to Items in reader order
                    // and are not sorted by it.
                    GetDataReaderFieldValue(dataReader, "Order", nominalLedgerItem);
                    nominalLedgerMapping.Items.Add(nominalLedgerItem);
                }

                dataReader.Close();
            }
        }
    }
}
