/*
 * Reads the repeatable items on each imported payslip from the BrightPay SQLite database and
 * collects them per worker, so they can be saved on the employee or subcontractor as serialised
 * payslip data. The Import methods each run one parameterised query per payslip record, with the
 * employee or subcontractor id as the dictionary key. Each row read goes to
 * AddRepeatableEmployeeItem or AddRepeatableSubcontractorItem, together with the shared dictionary
 * and the item's type. The Write methods then add payslip-level settings to those same
 * dictionaries and serialise them, so every Import call for a dictionary must finish before its
 * Write call.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Importing;
using Belvovan.UK.Workings;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Importing
{
	public partial class BrightPayImporter : IImporter
	{
		#region Private methods

		/// <summary>
		/// Collects additions for employees and subcontractors. For employees, a row is kept if it
		/// repeats by its own settings, or if a later real payslip still repeats an addition with
		/// the same Description. For subcontractors, every addition on the payslip is kept without
		/// any repetition filter.
		/// </summary>
		private static void ImportAdditions(SQLiteConnection connection, Dictionary<long, PayslipRecord> payslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableEmployeeItems, Dictionary<long, SubcontractorPayslipRecord> subcontractorPayslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableSubcontractorItems)
		{
			// A single command is reused for every payslip in both loops, so only its text and
			// parameters change from one query to the next.
			SQLiteCommand command = connection.CreateCommand();

			// An empty dictionary runs no query and leaves repeatableEmployeeItems as it was.
			if (payslipRecords.Any())
			{
				foreach (KeyValuePair<long, PayslipRecord> payslip in payslipRecords)
				{
					// A row qualifies if RepetitionMethod is 2, or 3 with RepeatToDate on or after
					// the payroll calendar start. It also qualifies if its Description matches a
					// qualifying addition on a non-scheduled payslip of the same employee in a
					// period ending after this one. For example, a "Bonus" with RepetitionMethod 1
					// is still returned when a later real payslip has a "Bonus" with
					// RepetitionMethod 2. Amount is read as 0 for rows with IsZeroisedWhenRepeated
					// set.
					command.CommandText =
						@"
						SELECT @employeeId, 
							Description, 
							CalculationMethod, 
							PercentageAmount, 
							CASE WHEN IsZeroisedWhenRepeated = 0 THEN [Amount] ELSE 0 END [Amount], 
							IsPayeDeducted, 
							IsNationalInsuranceDeducted, 
							IsEmployeePensionDeducted, 
							IsEmployerPensionDeducted, 
							IsVisibleOnPayslip,
							DescriptionOnPayslip,
							IsContributesToMinimumWageGross,
							IsNotional,
							RepetitionMethod,
						   RepeatToDate,
							IsZeroisedWhenRepeated,
							[Order],
							[Attributes]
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
					// The parameters are cleared first, so the previous payslip's values and names
					// don't stay on the reused command.
					command.Parameters.Clear();
					// The dictionary key is the employee id, so each employee has at most one
					// payslip record here. The id is also selected as the first column of every
					// row.
					command.Parameters.AddWithValue("@employeeId", payslip.Key);
					command.Parameters.AddWithValue("@payslipId", payslip.Value.Id);
					// Dates are passed as yyyy-MM-dd text, and in that format text order is the
					// same as date order, so the query can compare them with >=.
					command.Parameters.AddWithValue("@periodEndDate", payslip.Value.PeriodEndDate.ToString("yyyy-MM-dd"));
					command.Parameters.AddWithValue("@startOfPayrollCalendar", Constants.StartOfPayrollCalendar.ToString("yyyy-MM-dd"));

					// The reader is disposed before the next ExecuteReader on the same command.
					using (SQLiteDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							// typeof(Addition) tells the helper which kind of item the row's
							// columns describe.
							AddRepeatableEmployeeItem(repeatableEmployeeItems, typeof(Addition), reader);
						}
					}
				}
			}

			if (subcontractorPayslipRecords.Any())
			{
				foreach (KeyValuePair<long, SubcontractorPayslipRecord> payslip in subcontractorPayslipRecords)
				{
					// Subcontractor rows carry only the description, the CIS flag, the notional
					// flag and the order, and no repetition settings.
					command.CommandText = "SELECT @subcontractorId, [Description], [IsCisDeductionDeducted], IsNotional, [Order] FROM Additions WHERE SubcontractorPayslipId = @payslipId;";
					command.Parameters.Clear();
					command.Parameters.AddWithValue("@subcontractorId", payslip.Key);
					command.Parameters.AddWithValue("@payslipId", payslip.Value.Id);

					using (SQLiteDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							// Subcontractor items go into their own dictionary, keyed by
							// subcontractor id, separate from the employee items.
							AddRepeatableSubcontractorItem(repeatableSubcontractorItems, typeof(Addition), reader);
						}
					}
				}
			}
		}

		/// <summary>
		/// Works like ImportAdditions but reads the Deductions table. It selects the before-PAYE,
		/// before-NI and before-pension flags instead of the deducted-from flags, and the same
		/// repetition and later-period Description rules pick the employee rows.
		/// </summary>
		private static void ImportDeductions(SQLiteConnection connection, Dictionary<long, PayslipRecord> payslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableEmployeeItems, Dictionary<long, SubcontractorPayslipRecord> subcontractorPayslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableSubcontractorItems)
		{
			SQLiteCommand command = connection.CreateCommand();

			if (payslipRecords.Any())
			{
				foreach (KeyValuePair<long, PayslipRecord> payslip in payslipRecords)
				{
					// The filter matches the additions query exactly, so a deduction name still
					// repeating on a later real payslip is carried over even if this payslip's row
					// no longer repeats.
					command.CommandText =
						@"
						SELECT @employeeId, 
							Description, 
							CalculationMethod, 
							PercentageAmount, 
							CASE WHEN IsZeroisedWhenRepeated = 0 THEN [Amount] ELSE 0 END [Amount], 
							IsDeductedBeforePaye, 
							IsDeductedBeforeNationalInsurance, 
							IsDeductedBeforeEmployeePension,
							IsDeductedBeforeEmployerPension,
							IsVisibleOnPayslip,
							DescriptionOnPayslip,
							RepetitionMethod,
						   RepeatToDate,
							IsZeroisedWhenRepeated,
							[Order] 
						FROM Deductions 
						WHERE PayslipId = @payslipId
						AND (
						  (RepetitionMethod = 2 OR (RepetitionMethod = 3 AND RepeatToDate >= @startOfPayrollCalendar))
						  OR
						  Description IN (
							 SELECT T.Description 
							 FROM Deductions T
								INNER JOIN Payslips ON T.PayslipId = Payslips.Id
							 WHERE Payslips.EmployeeId = @employeeId
							  AND Payslips.IsScheduled = 0
                       AND (T.RepetitionMethod = 2 OR (T.RepetitionMethod = 3 AND T.RepeatToDate >= @startOfPayrollCalendar))
							  AND T.PayslipId IN (SELECT Id FROM Payslips WHERE PeriodId IN (SELECT Id FROM Periods WHERE length(@periodEndDate) > 0 AND EndDate > @periodEndDate))
						  )
						);
					";
					command.Parameters.Clear();
					command.Parameters.AddWithValue("@employeeId", payslip.Key);
					command.Parameters.AddWithValue("@payslipId", payslip.Value.Id);
					command.Parameters.AddWithValue("@periodEndDate", payslip.Value.PeriodEndDate.ToString("yyyy-MM-dd"));
					command.Parameters.AddWithValue("@startOfPayrollCalendar", Constants.StartOfPayrollCalendar.ToString("yyyy-MM-dd"));

					using (SQLiteDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							// Deductions share repeatableEmployeeItems with the additions, so one
							// employee's list can hold both kinds, told apart by the type passed
							// here.
							AddRepeatableEmployeeItem(repeatableEmployeeItems, typeof(Deduction), reader);
						}
					}
				}
			}

			if (subcontractorPayslipRecords.Any())
			{
				foreach (KeyValuePair<long, SubcontractorPayslipRecord> payslip in subcontractorPayslipRecords)
				{
					// For subcontractors, only IsDeductedBeforeCisDeduction is read besides the
					// description and order, and every deduction on the payslip is taken.
					command.CommandText = "SELECT @subcontractorId, [Description], [IsDeductedBeforeCisDeduction], [Order] FROM Deductions WHERE SubcontractorPayslipId = @payslipId;";
					command.Parameters.Clear();
					command.Parameters.AddWithValue("@subcontractorId", payslip.Key);
					command.Parameters.AddWithValue("@payslipId", payslip.Value.Id);

					using (SQLiteDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							AddRepeatableSubcontractorItem(repeatableSubcontractorItems, typeof(Deduction), reader);
						}
					}
				}
			}
		}

		/// <summary>
		/// Collects employee pension scheme deductions, matching later payslips by PensionSchemeId
		/// rather than by a description. The inner join with PensionSchemes drops any deduction
		/// whose scheme row is absent. There is no subcontractor branch.
		/// </summary>
		private static void ImportPensionSchemeDeductions(SQLiteConnection connection, Dictionary<long, PayslipRecord> payslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableItems)
		{
			SQLiteCommand command = connection.CreateCommand();

			if (payslipRecords.Any())
			{
				foreach (KeyValuePair<long, PayslipRecord> payslip in payslipRecords)
				{
					// Both employee and employer contributions are read, along with their AVC
					// amounts, their types and the AVC enabled and repeated flags. This means one
					// row holds every contribution setting for that scheme.
					command.CommandText =
						@"
						SELECT @employeeId, 
							PensionSchemeDeductions.PensionSchemeId, 
							PensionSchemeDeductions.EmployeeContributionType, 
							PensionSchemeDeductions.EmployeeContribution, 
							PensionSchemeDeductions.EmployeeAdditionalVoluntaryContributionType, 
							PensionSchemeDeductions.EmployeeAdditionalVoluntaryContribution, 
							PensionSchemeDeductions.EmployerContributionType, 
							PensionSchemeDeductions.EmployerContribution, 
							PensionSchemeDeductions.EmployerAdditionalVoluntaryContributionType,
							PensionSchemeDeductions.EmployerAdditionalVoluntaryContribution,
							PensionSchemeDeductions.TaxReliefMethod,
							PensionSchemeDeductions.IsAdditionalVoluntaryContributionEnabled,
							PensionSchemeDeductions.IsAdditionalVoluntaryContributionRepeated,
							PensionSchemeDeductions.RepetitionMethod,
						    PensionSchemeDeductions.RepeatToDate,
							PensionSchemeDeductions.[Order] 
						FROM PensionSchemeDeductions INNER JOIN PensionSchemes ON PensionSchemeDeductions.PensionSchemeId = PensionSchemes.Id
						WHERE PayslipId = @payslipId
						AND (
						  (RepetitionMethod = 2 OR (RepetitionMethod = 3 AND RepeatToDate >= @startOfPayrollCalendar))
						  OR
						  PensionSchemeId IN (
							 SELECT T.PensionSchemeId 
							 FROM PensionSchemeDeductions T
								INNER JOIN Payslips ON T.PayslipId = Payslips.Id
							 WHERE Payslips.EmployeeId = @employeeId
							  AND Payslips.IsScheduled = 0
                       AND (T.RepetitionMethod = 2 OR (T.RepetitionMethod = 3 AND T.RepeatToDate >= @startOfPayrollCalendar))
							  AND T.PayslipId IN (SELECT Id FROM Payslips WHERE PeriodId IN (SELECT Id FROM Periods WHERE length(@periodEndDate) > 0 AND EndDate > @periodEndDate))
						  )
						);
					";
					command.Parameters.Clear();
					command.Parameters.AddWithValue("@employeeId", payslip.Key);
					command.Parameters.AddWithValue("@payslipId", payslip.Value.Id);
					command.Parameters.AddWithValue("@periodEndDate", payslip.Value.PeriodEndDate.ToString("yyyy-MM-dd"));
					command.Parameters.AddWithValue("@startOfPayrollCalendar", Constants.StartOfPayrollCalendar.ToString("yyyy-MM-dd"));

					using (SQLiteDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							// Results go to the repeatableItems dictionary passed by the caller,
							// which may be the same one used for additions and deductions.
							AddRepeatableEmployeeItem(repeatableItems, typeof(PensionSchemeDeduction), reader);
						}
					}
				}
			}
		}

		/// <summary>
		/// Collects auto-enrolment qualifying scheme deductions. Unlike the other employee queries,
		/// there is no repetition test on this payslip's row: it is kept only if the same scheme
		/// appears on a non-scheduled payslip of the employee in a later period.
		/// </summary>
		private static void ImportAeQualifyingSchemeDeductions(SQLiteConnection connection, Dictionary<long, PayslipRecord> payslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableItems)
		{
			SQLiteCommand command = connection.CreateCommand();

			if (payslipRecords.Any())
			{
				foreach (KeyValuePair<long, PayslipRecord> payslip in payslipRecords)
				{
					// Contribution types stored as 0 are read as 2 for the main contributions and
					// as 1 for the AVC contributions. Every other value passes through unchanged.
					command.CommandText =
						@"
						SELECT @employeeId, 
							[AeQualifyingSchemeDeductions].[AeQualifyingSchemeId], 
							[AeQualifyingSchemeDeductions].[QualifyingEarnings], 
							[AeQualifyingSchemeDeductions].[EmployerQualifyingEarnings], 
							CASE [AeQualifyingSchemeDeductions].[EmployeeContributionType] WHEN 0 THEN 2 ELSE [AeQualifyingSchemeDeductions].[EmployeeContributionType] END [EmployeeContributionType],
							[AeQualifyingSchemeDeductions].[EmployeeContribution],
							CASE [AeQualifyingSchemeDeductions].[EmployeeAdditionalVoluntaryContributionType] WHEN 0 THEN 1 ELSE [AeQualifyingSchemeDeductions].[EmployeeAdditionalVoluntaryContributionType] END [EmployeeAdditionalVoluntaryContributionType],
							[AeQualifyingSchemeDeductions].[EmployeeAdditionalVoluntaryContribution],
							CASE [AeQualifyingSchemeDeductions].[EmployerContributionType] WHEN 0 THEN 2 ELSE [AeQualifyingSchemeDeductions].[EmployerContributionType] END [EmployerContributionType],
							[AeQualifyingSchemeDeductions].[EmployerContribution],
							CASE [AeQualifyingSchemeDeductions].[EmployerAdditionalVoluntaryContributionType] WHEN 0 THEN 1 ELSE [AeQualifyingSchemeDeductions].[EmployerAdditionalVoluntaryContributionType] END [EmployerAdditionalVoluntaryContributionType],
							[AeQualifyingSchemeDeductions].[EmployerAdditionalVoluntaryContribution],
							[AeQualifyingSchemeDeductions].[TaxReliefMethod],
							[AeQualifyingSchemeDeductions].[IsAdditionalVoluntaryContributionEnabled],
							[AeQualifyingSchemeDeductions].[IsAdditionalVoluntaryContributionRepeated],
							[AeQualifyingSchemeDeductions].[Order] 
						FROM [AeQualifyingSchemeDeductions] 
							INNER JOIN [AeQualifyingSchemes] ON [AeQualifyingSchemeDeductions].[AeQualifyingSchemeId] = [AeQualifyingSchemes].[Id]
						WHERE PayslipId = @payslipId
						AND (
						  AeQualifyingSchemeId IN (
							 SELECT T.AeQualifyingSchemeId 
							 FROM AeQualifyingSchemeDeductions T
								INNER JOIN Payslips ON T.PayslipId = Payslips.Id
							 WHERE Payslips.EmployeeId = @employeeId
							  AND Payslips.IsScheduled = 0
							  AND T.PayslipId IN (SELECT Id FROM Payslips WHERE PeriodId IN (SELECT Id FROM Periods WHERE length(@periodEndDate) > 0 AND EndDate > @periodEndDate))
						  )
						);
					";
					command.Parameters.Clear();
					command.Parameters.AddWithValue("@employeeId", payslip.Key);
					command.Parameters.AddWithValue("@payslipId", payslip.Value.Id);
					// No payroll calendar parameter is bound here, because this query doesn't
					// reference one.
					command.Parameters.AddWithValue("@periodEndDate", payslip.Value.PeriodEndDate.ToString("yyyy-MM-dd"));

					using (SQLiteDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							AddRepeatableEmployeeItem(repeatableItems, typeof(AeQualifyingSchemeDeduction), reader);
						}
					}
				}
			}
		}

		/// <summary>
		/// Collects every savings scheme transaction on each employee payslip, with no repetition
		/// filter.
		/// </summary>
		private static void ImportSavingsSchemeTransactions(SQLiteConnection connection, Dictionary<long, PayslipRecord> payslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableItems)
		{
			SQLiteCommand command = connection.CreateCommand();

			if (payslipRecords.Any())
			{
				foreach (KeyValuePair<long, PayslipRecord> payslip in payslipRecords)
				{
					// Each starting balance is read as the stored starting balance plus the
					// payslip's balance. For example, a starting employee balance of 100 and an
					// employee balance of 25 give 125.
					command.CommandText =
						"SELECT @employeeId, SavingsSchemeId, EmployeeContributionType, EmployeeContribution, StartingEmployeeBalance + EmployeeBalance AS StartingEmployeeBalance, EmployerContributionType, EmployerContribution, StartingEmployerBalance + EmployerBalance AS StartingEmployerBalance, [Order] FROM SavingsSchemeTransactions WHERE PayslipId = @payslipId;";
					command.Parameters.Clear();
					command.Parameters.AddWithValue("@employeeId", payslip.Key);
					command.Parameters.AddWithValue("@payslipId", payslip.Value.Id);

					using (SQLiteDataReader reader = command.ExecuteReader())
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
		/// Collects payslip notes, using the same repetition rules as additions. Here the
		/// later-payslip match is on the note's Content text.
		/// </summary>
		private static void ImportNotes(SQLiteConnection connection, Dictionary<long, PayslipRecord> payslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableItems)
		{
			SQLiteCommand command = connection.CreateCommand();

			if (payslipRecords.Any())
			{
				foreach (KeyValuePair<long, PayslipRecord> payslip in payslipRecords)
				{
					// A note counts as the same as one on a later non-scheduled payslip only when
					// its Content is identical.
					command.CommandText =
						@"
						SELECT @employeeId, 
							Content,
							IsHidden,
							RepetitionMethod,
						    RepeatToDate,
							[Order] 
						FROM Notes 
						WHERE PayslipId = @payslipId
						AND (
						     (RepetitionMethod = 2 OR (RepetitionMethod = 3 AND RepeatToDate >= @startOfPayrollCalendar))
						  OR
						  Content IN (
							 SELECT T.Content 
							 FROM Notes T
								INNER JOIN Payslips ON T.PayslipId = Payslips.Id
							 WHERE Payslips.EmployeeId = @employeeId
							  AND Payslips.IsScheduled = 0
                       AND (T.RepetitionMethod = 2 OR (T.RepetitionMethod = 3 AND T.RepeatToDate >= @startOfPayrollCalendar))
							  AND T.PayslipId IN (SELECT Id FROM Payslips WHERE PeriodId IN (SELECT Id FROM Periods WHERE length(@periodEndDate) > 0 AND EndDate > @periodEndDate))
						  )
						);
					";
					command.Parameters.Clear();
					command.Parameters.AddWithValue("@employeeId", payslip.Key);
					command.Parameters.AddWithValue("@payslipId", payslip.Value.Id);
					command.Parameters.AddWithValue("@periodEndDate", payslip.Value.PeriodEndDate.ToString("yyyy-MM-dd"));
					command.Parameters.AddWithValue("@startOfPayrollCalendar", Constants.StartOfPayrollCalendar.ToString("yyyy-MM-dd"));

					using (SQLiteDataReader reader = command.ExecuteReader())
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
		/// Adds payslip-level settings to each employee's item list, then serialises the list as
		/// ImportedPayslipData. Employees without a payslip record get no settings added, but are
		/// still serialised if they already have items.
		/// </summary>
		private static void WriteEmployeeRepeatableItems(List<Employee> employees, Dictionary<long, PayslipRecord> payslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableItems)
		{
			foreach (Employee employee in employees)
			{
				if (payslipRecords.ContainsKey(employee.Id))
				{
					PayslipRecord payslipRecord = payslipRecords[employee.Id];

					// If the caller passes null, a new dictionary is created that exists only
					// inside this call. It still collects items for the employees that follow.
					if (repeatableItems == null)
					{
						repeatableItems = new Dictionary<long, List<Dictionary<string, object>>>();
					}
					// A missing or null list is replaced, so the settings below can always be
					// appended.
					if (!repeatableItems.ContainsKey(employee.Id) || repeatableItems[employee.Id] == null)
					{
						repeatableItems[employee.Id] = new List<Dictionary<string, object>>();
					}

					// The two flags are added for every employee with a payslip record, using the
					// same PropertyName and Value shape as the entries below.
					repeatableItems[employee.Id].Add(new Dictionary<string, object> { { "PropertyName", "IsZeroPayTaxRefundWithheld" }, { "Value", payslipRecord.IsZeroPayTaxRefundWithheld } });
					repeatableItems[employee.Id].Add(new Dictionary<string, object> { { "PropertyName", "IsUsingAlternateSickPayScheme" }, { "Value", payslipRecord.IsUsingAlternateSickPayScheme } });

					// The AE settings are added only when the record has a value, so a null leaves
					// no entry rather than a null Value.
					if (payslipRecord.AeStatus != null)
					{
						repeatableItems[employee.Id].Add(new Dictionary<string, object> { { "PropertyName", "AeStatus" }, { "Value", payslipRecord.AeStatus } });
					}
					if (payslipRecord.AeWorkerCategory != null)
					{
						repeatableItems[employee.Id].Add(new Dictionary<string, object> { { "PropertyName", "AeWorkerCategory" }, { "Value", payslipRecord.AeWorkerCategory } });
					}
					if (payslipRecord.AeEnrolmentId != null)
					{
						repeatableItems[employee.Id].Add(new Dictionary<string, object> { { "PropertyName", "AeEnrolmentId" }, { "Value", payslipRecord.AeEnrolmentId } });
					}
				}

				// This check is outside the payslip-record branch, so an employee whose items were
				// found but whose record is missing still gets ImportedPayslipData.
				if (repeatableItems != null && repeatableItems.ContainsKey(employee.Id))
				{
					// The list is wrapped under a single "PayslipData" key before serialising, so
					// the stored text has one top-level entry.
					employee.ImportedPayslipData = CollectionUtilities.Serialise(new Dictionary<string, object> { { "PayslipData", repeatableItems[employee.Id] } });
				}
			}
		}

		/// <summary>
		/// Adds the two basic-pay flags to each subcontractor's item list and serialises it. Only
		/// subcontractors that already have a key in repeatableItems are visited, and a null
		/// repeatableItems throws at the loop.
		/// </summary>
		private static void WriteSubcontractorRepeatableItems(List<Subcontractor> subcontractors, Dictionary<long, SubcontractorPayslipRecord> subcontractorPayslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableItems)
		{
			foreach (long subcontractorId in repeatableItems.Keys)
			{
				// FirstOrDefault scans the list once per key. A key with no matching subcontractor
				// is skipped.
				Subcontractor subcontractor = subcontractors.FirstOrDefault(e => e.Id == subcontractorId);

				if (subcontractor != null)
				{
					// The indexer throws KeyNotFoundException if a matched subcontractor has no
					// entry in subcontractorPayslipRecords.
					SubcontractorPayslipRecord subcontractorPayslipRecord = subcontractorPayslipRecords[subcontractor.Id];

					if (subcontractorPayslipRecord != null)
					{
						// The lists stored in the dictionary are changed, but no key is added or
						// removed, so looping over Keys can go on.
						repeatableItems[subcontractorId].Add(new Dictionary<string, object> { { "PropertyName", "IsCostOfMaterialsAddedToBasicPay" }, { "Value", subcontractorPayslipRecord.IsCostOfMaterialsAddedToBasicPay } });
						repeatableItems[subcontractorId].Add(new Dictionary<string, object> { { "PropertyName", "IsVatAddedToBasicPay" }, { "Value", subcontractorPayslipRecord.IsVatAddedToBasicPay } });
					}

					// The list is serialised under "PayslipData", the same shape used for
					// employees, whether or not the flags were added.
					subcontractor.ImportedPayslipData = CollectionUtilities.Serialise(new Dictionary<string, object> { { "PayslipData", repeatableItems[subcontractorId] } });
				}
			}
		}

		#endregion
	}
}
