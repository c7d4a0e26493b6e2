using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Linq;
using Belvovan.IE.Workings;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Exposes methods for performing database like operations against a BrightPay standard account from an external BrightPay portable account.
    /// </summary>
    public partial class BrightPayImporter : INotifyPropertyChanged, INotifyPropertyChanging
    {
        /// <summary>
        /// Imports Piece Rate payments for the employee represented by the payslip records.
        /// </summary>
        /// <param name="connection">The BrightPay sqlite database containing the source data.</param>
        /// <param name="payslipRecords">A dictionary of payslip records relating to the standard accounts employee being imported.</param>
        /// <param name="repeatableEmployeeItems">A dictionary of existing repeatable items for the employee.</param>
        private static void ImportPiecePayments(SQLiteConnection connection, Dictionary<long, PayslipRecord> payslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableEmployeeItems)
        {
            // One command is created and reused for every payslip, with only CommandText changing
            // on each pass.
            var command = connection.CreateCommand();

            // ReSharper disable once AssignNullToNotNullAttribute
            if (payslipRecords.Any())
            {
                // Each entry pairs a key with one payslip record, so exactly one query runs per
                // employee payslip.
                foreach (var kvp in payslipRecords)
                {
                    // The key is selected as the first column so every row carries the employee it
                    // belongs to into AddRepeatableEmployeeItem. Units are read as 0 when the item
                    // is zeroised on repetition, so only the rate and settings carry forward.
                    // There is no repetition filter: every piece payment on the payslip is
                    // imported.
                    command.CommandText = string.Format(@"SELECT {0}, [PieceRateId], CASE WHEN IsZeroisedWhenRepeated = 0 THEN [Units] ELSE 0 END [Units], [Rate], [Amount], [IsPayeDeducted], [IsEmployeePrsiDeducted], [IsEmployerPrsiDeducted], [IsUscDeducted], [IsAscDeducted], [IsPensionDeducted], [IsVisibleOnPayslip], [DescriptionOnPayslip], [IsZeroisedWhenRepeated], [Order] FROM PiecePayments WHERE PayslipId = {1};", kvp.Key, kvp.Value.Id);

                    // The reader is disposed before the next iteration changes CommandText and
                    // executes again. One command can only have one open reader at a time.
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            AddRepeatableEmployeeItem(repeatableEmployeeItems, typeof(PiecePayment), reader);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Imports Hourly payments for the employee represented by the payslip records.
        /// </summary>
        /// <param name="connection">The BrightPay sqlite database containing the source data.</param>
        /// <param name="payslipRecords">A dictionary of payslip records relating to the standard accounts employee being imported.</param>
        /// <param name="repeatableEmployeeItems">A dictionary of existing repeatable items for the employee.</param>
        private static void ImportHourlyPayments(SQLiteConnection connection, Dictionary<long, PayslipRecord> payslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableEmployeeItems)
        {
            var command = connection.CreateCommand();

            // ReSharper disable once AssignNullToNotNullAttribute
            if (payslipRecords.Any())
            {
                foreach (var kvp in payslipRecords)
                {
                    // Hours are read as 0 when the item is zeroised on repetition, and the rest of
                    // the hourly setup is kept. Every hourly payment on the payslip is imported,
                    // with no repetition filter.
                    command.CommandText = string.Format(@"SELECT {0}, CASE WHEN IsZeroisedWhenRepeated = 0 THEN [Hours] ELSE 0 END [Hours], [IsUsingStandardRate], [HourlyRateId], [Multiplier], [CustomRate], [CustomDescription], [CustomIsOvertime], [Amount], [IsPayeDeducted], [IsEmployeePrsiDeducted], [IsEmployerPrsiDeducted], [IsUscDeducted], [IsAscDeducted], [IsPensionDeducted], [IsVisibleOnPayslip], [DescriptionOnPayslip], [IsAccrueAnnualLeave], [IsZeroisedWhenRepeated], [Order] FROM HourlyPayments WHERE PayslipId = {1};", kvp.Key, kvp.Value.Id);

                    // The reader is disposed before the command is reused for the next payslip.
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            AddRepeatableEmployeeItem(repeatableEmployeeItems, typeof(HourlyPayment), reader);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Imports additions for the employee represented by the payslip records.
        /// </summary>
        /// <param name="connection">The BrightPay sqlite database containing the source data.</param>
        /// <param name="payslipRecords">A dictionary of payslip records relating to the standard accounts employee being imported.</param>
        /// <param name="repeatableEmployeeItems">A dictionary of existing repeatable items for the employee.</param>
        private static void ImportAdditions(SQLiteConnection connection, Dictionary<long, PayslipRecord> payslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableEmployeeItems)
        {
            var command = connection.CreateCommand();

            // ReSharper disable once AssignNullToNotNullAttribute
            if (payslipRecords.Any())
            {
                foreach (var kvp in payslipRecords)
                {
                    // Only additions that repeat are taken. That means RepetitionMethod 2, or
                    // method 3 with a RepeatToDate on or after the start of the payroll calendar.
                    // An addition that fails this test is still taken when a repeating addition
                    // with the same Description is on one of the employee's non-scheduled payslips
                    // in a period ending after this payslip's period. Matching is by Description
                    // text, so renaming an addition in a later period breaks the link.
                    command.CommandText = string.Format(@"
						SELECT {0},
							SpecialType,
							Description, 
							CASE WHEN IsZeroisedWhenRepeated = 0 THEN [Amount] ELSE 0 END [Amount], 
							IsPayeDeducted, 
							IsEmployeePrsiDeducted, 
							IsEmployerPrsiDeducted, 
							IsUscDeducted, 
							IsAscDeducted, 
							IsPensionDeducted, 
							IsVisibleOnPayslip, 
							DescriptionOnPayslip, 
							RepetitionMethod,
						    RepeatToDate,
							IsZeroisedWhenRepeated,
							[Order] 
						FROM Additions 
						WHERE PayslipId = {1}
						AND (
						  (RepetitionMethod = 2 OR (RepetitionMethod = 3 AND RepeatToDate >= '{3}'))
						  OR
						  Description IN (
							 SELECT T.Description 
							 FROM Additions T
								INNER JOIN Payslips ON T.PayslipId = Payslips.Id
							 WHERE Payslips.EmployeeId = {0}
							  AND Payslips.IsScheduled = 0
							 AND (T.RepetitionMethod = 2 OR (T.RepetitionMethod = 3 AND T.RepeatToDate >= '{3}'))
							  AND T.PayslipId IN (SELECT Id FROM Payslips WHERE PeriodId IN (SELECT Id FROM Periods WHERE length('{2}') > 0 AND EndDate > '{2}'))
						  )
						);
					", kvp.Key, kvp.Value.Id, kvp.Value.PeriodEndDate.ToString("yyyy-MM-dd"), Constants.StartOfPayrollCalendar.ToString("yyyy-MM-dd"));

                    // The reader is closed before the next payslip's query runs on the same
                    // command.
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            AddRepeatableEmployeeItem(repeatableEmployeeItems, typeof(Addition), reader);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Imports deductions for the employee represented by the payslip records.
        /// </summary>
        /// <param name="connection">The BrightPay sqlite database containing the source data.</param>
        /// <param name="payslipRecords">A dictionary of payslip records relating to the standard accounts employee being imported.</param>
        /// <param name="repeatableEmployeeItems">A dictionary of existing repeatable items for the employee.</param>
        private static void ImportDeductions(SQLiteConnection connection, Dictionary<long, PayslipRecord> payslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableEmployeeItems)
        {
            var command = connection.CreateCommand();

            // ReSharper disable once AssignNullToNotNullAttribute
            if (payslipRecords.Any())
            {
                foreach (var kvp in payslipRecords)
                {
                    // This uses the same repetition rule as additions: method 2, or method 3 still
                    // running at the start of the payroll calendar, or a Description that repeats
                    // on a later non-scheduled payslip of the same employee. The dates are written
                    // as yyyy-MM-dd text so that SQLite's string comparison follows calendar
                    // order. A different format would make the >= and > tests compare wrongly.
                    command.CommandText = string.Format(@"
						SELECT {0}, 
							Description, 
							CASE WHEN IsZeroisedWhenRepeated = 0 THEN [Amount] ELSE 0 END [Amount], 
							IsDeductedBeforePaye, 
							IsDeductedBeforeEmployeePrsi, 
							IsDeductedBeforeEmployerPrsi, 
							IsDeductedBeforeUsc, 
							IsDeductedBeforeAsc AS IsDeductedBeforeAsc, 
							IsDeductedBeforePension, 
							IsDeductedBeforeLpt, 
							IsVisibleOnPayslip, 
							DescriptionOnPayslip, 
							RepetitionMethod,
						    RepeatToDate,
							IsZeroisedWhenRepeated,
							[Order] 
						FROM Deductions 
						WHERE PayslipId = {1}
						AND (
						  (RepetitionMethod = 2 OR (RepetitionMethod = 3 AND RepeatToDate >= '{3}'))
						  OR
						  Description IN (
							 SELECT T.Description 
							 FROM Deductions T
								INNER JOIN Payslips ON T.PayslipId = Payslips.Id
							 WHERE Payslips.EmployeeId = {0}
							  AND Payslips.IsScheduled = 0
                             AND (T.RepetitionMethod = 2 OR (T.RepetitionMethod = 3 AND T.RepeatToDate >= '{3}'))
							  AND T.PayslipId IN (SELECT Id FROM Payslips WHERE PeriodId IN (SELECT Id FROM Periods WHERE length('{2}') > 0 AND EndDate > '{2}'))
						  )
						);
					", kvp.Key, kvp.Value.Id, kvp.Value.PeriodEndDate.ToString("yyyy-MM-dd"), Constants.StartOfPayrollCalendar.ToString("yyyy-MM-dd"));

                    // The reader is closed before the next payslip's query runs on the same
                    // command.
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            AddRepeatableEmployeeItem(repeatableEmployeeItems, typeof(Deduction), reader);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Imports pension scheme deductions for the employee represented by the payslip records.
        /// </summary>
        /// <param name="connection">The BrightPay sqlite database containing the source data.</param>
        /// <param name="payslipRecords">A dictionary of payslip records relating to the standard accounts employee being imported.</param>
        /// <param name="repeatableItems">A dictionary of existing repeatable items for the employee.</param>
        private static void ImportPensionSchemeDeductions(SQLiteConnection connection, Dictionary<long, PayslipRecord> payslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableItems)
        {
            var command = connection.CreateCommand();

            // ReSharper disable once AssignNullToNotNullAttribute
            if (payslipRecords.Any())
            {
                foreach (var kvp in payslipRecords)
                {
                    // Later-period rows are matched on PensionSchemeId, not Description. The
                    // voluntary contribution amount is carried only when it is both enabled and
                    // set to repeat; otherwise it comes through as 0 and the other contribution
                    // fields are kept.
                    command.CommandText = string.Format(@"
						SELECT {0}, 
							PensionSchemeId, 
							EmployeeContributionType, 
							EmployeeContribution, 
							EmployeeAdditionalVoluntaryContributionType, 
							CASE WHEN IsAdditionalVoluntaryContributionEnabled = 1 AND IsAdditionalVoluntaryContributionRepeated = 1 THEN EmployeeAdditionalVoluntaryContribution ELSE 0 END EmployeeAdditionalVoluntaryContribution, 
							EmployerContributionType, 
							EmployerContribution,
							RepetitionMethod,
						    RepeatToDate,
						    PensionTracingNumber,
						    IsAdditionalVoluntaryContributionEnabled,
						    IsAdditionalVoluntaryContributionRepeated,
							[Order] 
						FROM PensionSchemeDeductions 
						WHERE PayslipId = {1}
						AND (
						  (RepetitionMethod = 2 OR (RepetitionMethod = 3 AND RepeatToDate >= '{3}'))
						  OR
						  PensionSchemeId IN (
							 SELECT T.PensionSchemeId 
							 FROM PensionSchemeDeductions T
								INNER JOIN Payslips ON T.PayslipId = Payslips.Id
							 WHERE Payslips.EmployeeId = {0}
							  AND Payslips.IsScheduled = 0
                             AND (T.RepetitionMethod = 2 OR (T.RepetitionMethod = 3 AND T.RepeatToDate >= '{3}'))
							  AND T.PayslipId IN (SELECT Id FROM Payslips WHERE PeriodId IN (SELECT Id FROM Periods WHERE length('{2}') > 0 AND EndDate > '{2}'))
						  )
						);
					", kvp.Key, kvp.Value.Id, kvp.Value.PeriodEndDate.ToString("yyyy-MM-dd"), Constants.StartOfPayrollCalendar.ToString("yyyy-MM-dd"));

                    // The reader is closed before the next payslip's query runs on the same
                    // command.
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            AddRepeatableEmployeeItem(repeatableItems, typeof(PensionSchemeDeduction), reader);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Imports Construction Workers Pension Scheme (CWPS) deductions for the employee represented by the payslip records.
        /// </summary>
        /// <param name="connection">The BrightPay sqlite database containing the source data.</param>
        /// <param name="payslipRecords">A dictionary of payslip records relating to the standard accounts employee being imported.</param>
        /// <param name="repeatableItems">A dictionary of existing repeatable items for the employee.</param>
        private static void ImportCwpsDeductions(SQLiteConnection connection, Dictionary<long, PayslipRecord> payslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableItems)
        {
            var command = connection.CreateCommand();

            // ReSharper disable once AssignNullToNotNullAttribute
            if (payslipRecords.Any())
            {
                foreach (var kvp in payslipRecords)
                {
                    // CWPS rows are matched with EXISTS, not by a column. If the employee has any
                    // repeating CWPS row on a non-scheduled payslip in a later period, every CWPS
                    // row on this payslip is taken, whatever its own repetition settings.
                    command.CommandText = string.Format(@"
						SELECT {0}, 
							IsUsingStandardRates, 
							EmployeePensionBenefit, 
							EmployeeDeathInServiceBenefit, 
							EmployeeSickPayBenefit, 
							EmployeeWorkersHealthTrust, 
							EmployeeEmployerBenevolentFund, 
							EmployeeEmployeeBenevolentFund, 
							EmployerPensionBenefit, 
							EmployerDeathInServiceBenefit, 
							EmployerSickPayBenefit, 
							EmployerWorkersHealthTrust, 
							EmployerEmployerBenevolentFund, 
							EmployerEmployeeBenevolentFund, 
							RepetitionMethod,
						   RepeatToDate,
							[Order] 
						FROM CwpsDeductions 
						WHERE PayslipId = {1}
						AND (
						     (RepetitionMethod = 2 OR (RepetitionMethod = 3 AND RepeatToDate >= '{3}'))
						  OR
						  EXISTS (
							 SELECT T.Id 
							 FROM CwpsDeductions T
								INNER JOIN Payslips ON T.PayslipId = Payslips.Id
							 WHERE Payslips.EmployeeId = {0}
							  AND Payslips.IsScheduled = 0
                              AND (T.RepetitionMethod = 2 OR (T.RepetitionMethod = 3 AND T.RepeatToDate >= '{3}'))
							  AND T.PayslipId IN (SELECT Id FROM Payslips WHERE PeriodId IN (SELECT Id FROM Periods WHERE length('{2}') > 0 AND EndDate > '{2}'))
						  )
						)
					", kvp.Key, kvp.Value.Id, kvp.Value.PeriodEndDate.ToString("yyyy-MM-dd"), Constants.StartOfPayrollCalendar.ToString("yyyy-MM-dd"));

                    // The reader is closed before the next payslip's query runs on the same
                    // command.
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            AddRepeatableEmployeeItem(repeatableItems, typeof(CwpsDeduction), reader);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Imports NECI deductions for the employee represented by the payslip records.
        /// </summary>
        /// <param name="connection">The BrightPay sqlite database containing the source data.</param>
        /// <param name="payslipRecords">A dictionary of payslip records relating to the standard accounts employee being imported.</param>
        /// <param name="repeatableItems">A dictionary of existing repeatable items for the employee.</param>
        private static void ImportNeciDeductions(SQLiteConnection connection, Dictionary<long, PayslipRecord> payslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableItems)
        {
            var command = connection.CreateCommand();

            // ReSharper disable once AssignNullToNotNullAttribute
            if (payslipRecords.Any())
            {
                foreach (var kvp in payslipRecords)
                {
                    // NECI rows are matched with EXISTS, not by a column. If the employee has any
                    // repeating NECI row on a non-scheduled payslip in a later period, every NECI
                    // row on this payslip is taken, whatever its own repetition settings.
                    command.CommandText = string.Format(@"
						SELECT {0}, 
							RepetitionMethod,
						   RepeatToDate,
							[Order] 
						FROM NeciDeductions 
						WHERE PayslipId = {1}
						AND (
						     (RepetitionMethod = 2 OR (RepetitionMethod = 3 AND RepeatToDate >= '{3}'))
						  OR
						  EXISTS (
							 SELECT T.Id 
							 FROM NeciDeductions T
								INNER JOIN Payslips ON T.PayslipId = Payslips.Id
							 WHERE Payslips.EmployeeId = {0}
							  AND Payslips.IsScheduled = 0
                              AND (T.RepetitionMethod = 2 OR (T.RepetitionMethod = 3 AND T.RepeatToDate >= '{3}'))
							  AND T.PayslipId IN (SELECT Id FROM Payslips WHERE PeriodId IN (SELECT Id FROM Periods WHERE length('{2}') > 0 AND EndDate > '{2}'))
						  )
						);
					", kvp.Key, kvp.Value.Id, kvp.Value.PeriodEndDate.ToString("yyyy-MM-dd"), Constants.StartOfPayrollCalendar.ToString("yyyy-MM-dd"));

                    // The reader is closed before the next payslip's query runs on the same
                    // command.
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            AddRepeatableEmployeeItem(repeatableItems, typeof(NeciDeduction), reader);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Imports savings scheme transactions for the employee represented by the payslip records.
        /// </summary>
        /// <param name="connection">The BrightPay sqlite database containing the source data.</param>
        /// <param name="payslipRecords">A dictionary of payslip records relating to the standard accounts employee being imported.</param>
        /// <param name="repeatableItems">A dictionary of existing repeatable items for the employee.</param>
        private static void ImportSavingsSchemeTransactions(SQLiteConnection connection, Dictionary<long, PayslipRecord> payslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableItems)
        {
            var command = connection.CreateCommand();

            // ReSharper disable once AssignNullToNotNullAttribute
            if (payslipRecords.Any())
            {
                foreach (var kvp in payslipRecords)
                {
                    // The running balance is folded into the starting balance, so the next period
                    // in the standard account starts from the total so far. For example, a
                    // StartingEmployeeBalance of 100 and an EmployeeBalance of 25 import as 125.
                    // Unlike additions and deductions, every savings row on the payslip is
                    // imported, with no repetition filter.
                    command.CommandText = string.Format(@"SELECT {0}, SavingsSchemeId, EmployeeContributionType, EmployeeContribution, StartingEmployeeBalance + EmployeeBalance AS StartingEmployeeBalance, EmployerContributionType, EmployerContribution, StartingEmployerBalance + EmployerBalance AS StartingEmployerBalance, [Order] FROM SavingsSchemeTransactions WHERE PayslipId = {1};", kvp.Key, kvp.Value.Id);

                    // The reader is closed before the next payslip's query runs on the same
                    // command.
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            AddRepeatableEmployeeItem(repeatableItems, typeof(SavingsSchemeTransaction), reader);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Imports notes for the employee represented by the payslip records.
        /// </summary>
        /// <param name="connection">The BrightPay sqlite database containing the source data.</param>
        /// <param name="payslipRecords">A dictionary of payslip records relating to the standard accounts employee being imported.</param>
        /// <param name="repeatableItems">A dictionary of existing repeatable items for the employee.</param>
        private static void ImportNotes(SQLiteConnection connection, Dictionary<long, PayslipRecord> payslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableItems)
        {
            var command = connection.CreateCommand();

            // ReSharper disable once AssignNullToNotNullAttribute
            if (payslipRecords.Any())
            {
                foreach (var kvp in payslipRecords)
                {
                    // Notes that fail the repetition test are matched to later periods by their
                    // full Content text. A note is carried only if a repeating note with identical
                    // Content appears on a later non-scheduled payslip.
                    command.CommandText = string.Format(@"
						SELECT {0}, 
							Content,
							IsHidden,
							RepetitionMethod,
						    RepeatToDate,
							[Order] 
						FROM Notes 
						WHERE PayslipId = {1}
						AND (
						     (RepetitionMethod = 2 OR (RepetitionMethod = 3 AND RepeatToDate >= '{3}'))
						  OR
						  Content IN (
							 SELECT T.Content 
							 FROM Notes T
								INNER JOIN Payslips ON T.PayslipId = Payslips.Id
							 WHERE Payslips.EmployeeId = {0}
							  AND Payslips.IsScheduled = 0
                             AND (T.RepetitionMethod = 2 OR (T.RepetitionMethod = 3 AND T.RepeatToDate >= '{3}'))
							  AND T.PayslipId IN (SELECT Id FROM Payslips WHERE PeriodId IN (SELECT Id FROM Periods WHERE length('{2}') > 0 AND EndDate > '{2}'))
						  )
						);
					", kvp.Key, kvp.Value.Id, kvp.Value.PeriodEndDate.ToString("yyyy-MM-dd"), Constants.StartOfPayrollCalendar.ToString("yyyy-MM-dd"));

                    // The reader is closed before the next payslip's query runs on the same
                    // command.
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            AddRepeatableEmployeeItem(repeatableItems, typeof(Note), reader);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the statutory sick pay and zero pay settings from the payslip records to the repeatable items of the employees,
        /// and stores each employee's repeatable items as the employee's imported payslip data.
        /// </summary>
        /// <param name="employees">The employees being imported.</param>
        /// <param name="payslipRecords">The payslip records of the employees.</param>
        /// <param name="repeatableItems">The existing repeatable item details of the employees.</param>
        private static void WriteEmployeeRepeatableItems(List<Employee> employees, Dictionary<long, PayslipRecord> payslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableItems)
        {
            // Every employee is visited, including those with no payslip record, so existing
            // repeatable items are still stored for them.
            foreach (var employee in employees)
            {
                // The sick pay and zero pay settings come only from a payslip record, so they are
                // added only when one exists.
                if (payslipRecords.ContainsKey(employee.Id))
                {
                    var payslipRecord = payslipRecords[employee.Id];

                    // This replaces only the local reference. A dictionary created here is used
                    // for serialising this call's employees, but the caller's variable stays null.
                    if (repeatableItems == null)
                    {
                        repeatableItems = new Dictionary<long, List<Dictionary<string, object>>>();
                    }

                    // A missing or null list is replaced so that the settings below always have a
                    // list to join, even when no repeatable item was found.
                    if (!repeatableItems.ContainsKey(employee.Id) || repeatableItems[employee.Id] == null)
                    {
                        repeatableItems[employee.Id] = new List<Dictionary<string, object>>();
                    }

                    // The settings are appended after the imported items. If this method runs
                    // twice over the same dictionary, each setting is added a second time.
                    repeatableItems[employee.Id].Add(new Dictionary<string, object> { ["PropertyName"] = "SspIsEligible", ["Value"] = payslipRecord.SspIsEligible });
                    repeatableItems[employee.Id].Add(new Dictionary<string, object> { ["PropertyName"] = "SspTypicalWeeklyPay", ["Value"] = payslipRecord.SspTypicalWeeklyPay });
                    repeatableItems[employee.Id].Add(new Dictionary<string, object> { ["PropertyName"] = "SspTypicalWorkingDaysPerWeek", ["Value"] = payslipRecord.SspTypicalWorkingDaysPerWeek });
                    repeatableItems[employee.Id].Add(new Dictionary<string, object> { ["PropertyName"] = "IsZeroPayTaxRefundWithheld", ["Value"] = payslipRecord.IsZeroPayTaxRefundWithheld });
                }

                // An employee with repeatable items but no payslip record is still written,
                // without the sick pay and refund settings. An employee with neither keeps
                // whatever ImportedPayslipData it had.
                if (repeatableItems != null && repeatableItems.ContainsKey(employee.Id))
                {
                    // The employee's list is wrapped under a single "PayslipData" key before
                    // serialising, so the stored value is an object holding the list, not the bare
                    // list.
                    employee.ImportedPayslipData = new Dictionary<string, object>() { ["PayslipData"] = repeatableItems[employee.Id] }.Serialise(false);
                }
            }
        }
    }
}
