/*
 * Reads the payment lines and additions of each imported payslip from the BrightPay SQLite
 * database and hands every row to a shared collector. Each of the five import methods takes the
 * same two pairs of arguments: employee payslip records with their item dictionary, and
 * subcontractor payslip records with theirs. For each record, a query selects the dictionary key
 * as a literal first column and binds the payslip's Id as a parameter. Each returned row, tagged
 * with its item type, is passed to AddRepeatableEmployeeItem or AddRepeatableSubcontractorItem.
 * Within a method, one command object serves both passes, so its text and parameters are reset for
 * every record.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class BrightPayImporter
    {
        /// <summary>
        /// Rows come from PeriodPayments and are tagged as PeriodPayment. Employee rows are matched
        /// on PayslipId and subcontractor rows on SubcontractorPayslipId. When either record
        /// dictionary is empty, no query runs for that side.
        /// </summary>
        private static void ImportPeriodPayments(
            SQLiteConnection connection,
            Dictionary<long, PayslipRecord> payslipRecords,
            Dictionary<long, List<Dictionary<string, object>>> repeatableEmployeeItems,
            Dictionary<long, SubcontractorPayslipRecord> subcontractorPayslipRecords,
            Dictionary<long, List<Dictionary<string, object>>> repeatableSubcontractorItems)
        {
            // Import employee period payments
            var command = connection.CreateCommand();
            if (payslipRecords.Any())
            {
                foreach (var keyValue in payslipRecords)
                {
                    // The key is interpolated as the first selected value, so every row the reader
                    // yields repeats it. For key 7 and payslip Id 40, the query becomes SELECT 7,
                    // [Amount], ... WHERE PayslipId = 40. Only the key, a long, is spliced into
                    // the text; the payslip Id goes through a parameter.
                    command.CommandText = $"SELECT {keyValue.Key}, [Amount], [IsPayeDeducted], [IsNationalInsuranceDeducted], [IsEmployeePensionDeducted], [IsEmployerPensionDeducted], [Order] FROM PeriodPayments WHERE PayslipId = @payslipId;";
                    // Clearing is needed because the same command is reused on every pass. Without
                    // it, AddWithValue would add a second @payslipId to the collection.
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("@payslipId", keyValue.Value.Id);

                    // The reader is disposed before the loop moves on, because the next record
                    // executes another reader on the same command and connection.
                    using (var dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // Each row is handed over while the reader is positioned on it, so the
                            // collector must take the row's values before the next Read call moves
                            // on.
                            AddRepeatableEmployeeItem(repeatableEmployeeItems, typeof (PeriodPayment), dr);
                        }
                    }
                }
            }

            // Import subcontractor period payments
            if (subcontractorPayslipRecords.Any())
            {
                foreach (var keyValue in subcontractorPayslipRecords)
                {
                    // Subcontractor rows hold CIS deduction flags in place of PAYE, National
                    // Insurance and pension flags.
                    command.CommandText = $"SELECT {keyValue.Key}, [Amount], [IsCisDeductionDeducted], [Order] FROM PeriodPayments WHERE SubcontractorPayslipId = @payslipId;";
                    // This is the same reset as on the employee pass; at this point the command
                    // still carries the last employee query's parameter.
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("@payslipId", keyValue.Value.Id);

                    using (var dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            AddRepeatableSubcontractorItem(repeatableSubcontractorItems, typeof (PeriodPayment), dr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same shape as ImportPeriodPayments, but over DailyPayments, with rows tagged as
        /// DailyPayment. The employee query also reads working-day, rate and custom-rate columns
        /// alongside the deduction flags.
        /// </summary>
        private static void ImportDailyPayments(
            SQLiteConnection connection,
            Dictionary<long, PayslipRecord> payslipRecords,
            Dictionary<long, List<Dictionary<string, object>>> repeatableEmployeeItems,
            Dictionary<long, SubcontractorPayslipRecord> subcontractorPayslipRecords,
            Dictionary<long, List<Dictionary<string, object>>> repeatableSubcontractorItems)
        {
            // Import employee daily payments
            var command = connection.CreateCommand();
            if (payslipRecords.Any())
            {
                foreach (var keyValue in payslipRecords)
                {
                    // The selected column order fixes the row layout that
                    // AddRepeatableEmployeeItem receives: the key first, then the day and
                    // rate-choice columns, then the custom-rate columns, and the deduction flags
                    // and [Order] last.
                    command.CommandText = $"SELECT {keyValue.Key}, [IsUsingWorkingDays], [Days], [IsUsingStandardRate], [DailyRateId], [Multiplier], [CustomRate], [CustomDescription], [CustomIsOvertime], [Amount], [IsPayeDeducted], [IsNationalInsuranceDeducted], [IsEmployeePensionDeducted], [IsEmployerPensionDeducted], [Order] FROM DailyPayments WHERE PayslipId = @payslipId;";
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("@payslipId", keyValue.Value.Id);

                    using (var dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            AddRepeatableEmployeeItem(repeatableEmployeeItems, typeof (DailyPayment), dr);
                        }
                    }
                }
            }

            // Import subcontractor daily payments
            if (subcontractorPayslipRecords.Any())
            {
                foreach (var keyValue in subcontractorPayslipRecords)
                {
                    // The subcontractor row carries the rate columns and the CIS flag, but has no
                    // Days or Amount column, unlike the employee query above.
                    command.CommandText = $"SELECT {keyValue.Key}, [IsUsingWorkingDays], [IsUsingStandardRate], [DailyRateId], [Multiplier], [CustomRate], [CustomDescription], [CustomIsOvertime], [IsCisDeductionDeducted], [Order] FROM DailyPayments WHERE SubcontractorPayslipId = @payslipId;";
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("@payslipId", keyValue.Value.Id);

                    using (var dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            AddRepeatableSubcontractorItem(repeatableSubcontractorItems, typeof (DailyPayment), dr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same shape over PiecePayments, with rows tagged as PiecePayment. Both queries read the
        /// piece rate Id, units and rate as well as the amount.
        /// </summary>
        private static void ImportPiecePayments(
            SQLiteConnection connection,
            Dictionary<long, PayslipRecord> payslipRecords,
            Dictionary<long, List<Dictionary<string, object>>> repeatableEmployeeItems,
            Dictionary<long, SubcontractorPayslipRecord> subcontractorPayslipRecords,
            Dictionary<long, List<Dictionary<string, object>>> repeatableSubcontractorItems)
        {
            // Import employee piece payments
            var command = connection.CreateCommand();
            if (payslipRecords.Any())
            {
                foreach (var keyValue in payslipRecords)
                {
                    command.CommandText = $"SELECT {keyValue.Key}, [PieceRateId], [Units], [Rate], [Amount], [IsPayeDeducted], [IsNationalInsuranceDeducted], [IsEmployeePensionDeducted], [IsEmployerPensionDeducted], [Order] FROM PiecePayments WHERE PayslipId = @payslipId;";
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("@payslipId", keyValue.Value.Id);

                    using (var dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            AddRepeatableEmployeeItem(repeatableEmployeeItems, typeof (PiecePayment), dr);
                        }
                    }
                }
            }

            // Import subcontractor piece payments
            if (subcontractorPayslipRecords.Any())
            {
                foreach (var keyValue in subcontractorPayslipRecords)
                {
                    // Unlike the daily and hourly subcontractor queries, this one reads [Amount]
                    // alongside the CIS flag.
                    command.CommandText = $"SELECT {keyValue.Key}, [PieceRateId], [Units], [Rate], [Amount], [IsCisDeductionDeducted], [Order] FROM PiecePayments WHERE SubcontractorPayslipId = @payslipId;";
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("@payslipId", keyValue.Value.Id);

                    using (var dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            AddRepeatableSubcontractorItem(repeatableSubcontractorItems, typeof (PiecePayment), dr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same shape over HourlyPayments, with rows tagged as HourlyPayment. The employee query
        /// reads [Hours] and the HourlyRateId or custom-rate columns.
        /// </summary>
        private static void ImportHourlyPayments(
            SQLiteConnection connection,
            Dictionary<long, PayslipRecord> payslipRecords,
            Dictionary<long, List<Dictionary<string, object>>> repeatableEmployeeItems,
            Dictionary<long, SubcontractorPayslipRecord> subcontractorPayslipRecords,
            Dictionary<long, List<Dictionary<string, object>>> repeatableSubcontractorItems)
        {
            // Import employee hourly payments
            var command = connection.CreateCommand();
            if (payslipRecords.Any())
            {
                foreach (var keyValue in payslipRecords)
                {
                    command.CommandText = $"SELECT {keyValue.Key}, [Hours], [IsUsingStandardRate], [HourlyRateId], [Multiplier], [CustomRate], [CustomDescription], [CustomIsOvertime], [Amount], [IsPayeDeducted], [IsNationalInsuranceDeducted], [IsEmployeePensionDeducted], [IsEmployerPensionDeducted], [Order] FROM HourlyPayments WHERE PayslipId = @payslipId;";
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("@payslipId", keyValue.Value.Id);

                    using (var dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            AddRepeatableEmployeeItem(repeatableEmployeeItems, typeof (HourlyPayment), dr);
                        }
                    }
                }
            }

            // Import subcontractor hourly payments
            if (subcontractorPayslipRecords.Any())
            {
                foreach (var keyValue in subcontractorPayslipRecords)
                {
                    command.CommandText = $"SELECT {keyValue.Key}, [IsUsingStandardRate], [HourlyRateId], [Multiplier], [CustomRate], [CustomDescription], [CustomIsOvertime], [IsCisDeductionDeducted], [Order] FROM HourlyPayments WHERE SubcontractorPayslipId = @payslipId;";
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("@payslipId", keyValue.Value.Id);

                    using (var dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            AddRepeatableSubcontractorItem(repeatableSubcontractorItems, typeof (HourlyPayment), dr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Additions differ from the other kinds. The employee query filters by repetition and
        /// needs four parameters, while the subcontractor query reads only the description, CIS
        /// flag and order for the payslip.
        /// </summary>
        private static void ImportAdditions(
            SQLiteConnection connection,
            Dictionary<long, PayslipRecord> payslipRecords,
            Dictionary<long, List<Dictionary<string, object>>> repeatableEmployeeItems,
            Dictionary<long, SubcontractorPayslipRecord> subcontractorPayslipRecords,
            Dictionary<long, List<Dictionary<string, object>>> repeatableSubcontractorItems)
        {
            // Import employee additions
            var command = connection.CreateCommand();
            if (payslipRecords.Any())
            {
                foreach (var keyValue in payslipRecords)
                {
                    // An employee addition on this payslip is kept in three cases: its
                    // RepetitionMethod is 2; its RepetitionMethod is 3 and RepeatToDate is on or
                    // after the payroll calendar start; or its Description matches an addition
                    // that meets the same repetition test on one of the employee's payslips with
                    // IsScheduled = 0, in a period ending after this payslip's period end. The
                    // last case lets an addition through when a later unscheduled payslip of the
                    // same employee still repeats one with that description.
                    command.CommandText = $@"
						SELECT {keyValue.Key}, 
							Description, 
							CalculationMethod, 
							PercentageAmount, 
							Amount, 
							IsPayeDeducted, 
							IsNationalInsuranceDeducted, 
							IsEmployeePensionDeducted, 
							IsEmployerPensionDeducted, 
							IsNotional, 
							RepetitionMethod,
						    RepeatToDate,
							[Order] 
						FROM Additions 
						WHERE PayslipId = @payslipId
						AND (
						  (RepetitionMethod = 2 OR (RepetitionMethod = 3 AND RepeatToDate >= @startOfPayrollCalendar))
						  OR
						  Description IN (
							 SELECT T.Description 
							 FROM Additions T
								INNER JOIN Payslips ON T.PayslipId = Payslips.Id
							 WHERE Payslips.EmployeeId = @employeeId
							  AND Payslips.IsScheduled = 0
							 AND (T.RepetitionMethod = 2 OR (T.RepetitionMethod = 3 AND T.RepeatToDate >= @startOfPayrollCalendar))
							  AND T.PayslipId IN (SELECT Id FROM Payslips WHERE PeriodId IN (SELECT Id FROM Periods WHERE length(@periodEndDate) > 0 AND EndDate > @periodEndDate))
						  )
						);
					";
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("@payslipId", keyValue.Value.Id);
                    // Here the dictionary key is bound as @employeeId and compared with
                    // Payslips.EmployeeId. This shows the employee dictionary is keyed by employee
                    // Id, while Value.Id is the payslip's own Id.
                    command.Parameters.AddWithValue("@employeeId", keyValue.Key);
                    // Both dates are sent as yyyy-MM-dd text, whose string order follows date
                    // order. The > and >= tests therefore compare chronologically only when the
                    // stored dates use the same text form.
                    command.Parameters.AddWithValue("@periodEndDate", keyValue.Value.PeriodEndDate.ToString("yyyy-MM-dd"));
                    command.Parameters.AddWithValue("@startOfPayrollCalendar", Belvovan.UK.Workings.Constants.StartOfPayrollCalendar.ToString("yyyy-MM-dd"));

                    using (var dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            AddRepeatableEmployeeItem(repeatableEmployeeItems, typeof (Addition), dr);
                        }
                    }
                }
            }

            // Import subcontractor additions
            if (subcontractorPayslipRecords.Any())
            {
                foreach (var keyValue in subcontractorPayslipRecords)
                {
                    // Subcontractor additions have no repetition filter: every Additions row on
                    // the subcontractor payslip is read.
                    command.CommandText = $"SELECT {keyValue.Key}, [Description], [IsCisDeductionDeducted], [Order] FROM Additions WHERE SubcontractorPayslipId = @payslipId;";
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("@payslipId", keyValue.Value.Id);

                    using (var dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            AddRepeatableSubcontractorItem(repeatableSubcontractorItems, typeof (Addition), dr);
                        }
                    }
                }
            }
        }
    }
}
