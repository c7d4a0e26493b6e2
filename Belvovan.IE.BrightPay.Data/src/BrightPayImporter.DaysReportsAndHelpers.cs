/*
 * Reads rows from several SQLite tables into payroll objects and brings an old database up to the
 * current schema version. Each Import method runs one query, builds an object per row and fills it
 * through GetDataReaderFieldValue. That helper matches a column by name, skips missing or null
 * values and assigns the rest through ReflectionUtilities. Child rows are attached to employees or
 * reports already in the passed list by matching id, and rows with no match are dropped, so owners
 * must be loaded first. Several queries keep only dates counted back from
 * Constants.StartOfPayrollCalendar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data.SQLite;
using Belvovan.IE.Workings;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
	public partial class BrightPayImporter : INotifyPropertyChanged, INotifyPropertyChanging
	{
		#region Implementations.

		/// <summary>
		/// Holds a progress message, optional extra text and an optional step number; Step is
		/// nullable so a report can carry no step.
		/// </summary>
		private class ProgressReport
		{
			#region Properties.

			public string Message { get; set; }

			public string AdditionalInformation { get; set; }

			public int? Step { get; set; }

			#endregion
		}

		/// <summary>
		/// Pairs a payslip id and period end date, fixed at construction, with statutory sick pay
		/// and withheld-refund values that may be set afterwards.
		/// </summary>
		private class PayslipRecord
		{
            #region Properties.

            public long Id { get; }

			public DateTime PeriodEndDate { get; }

			public bool SspIsEligible { get; set; }

			public decimal SspTypicalWeeklyPay { get; set; }

			public decimal SspTypicalWorkingDaysPerWeek { get; set; }

			public bool IsZeroPayTaxRefundWithheld { get; set; }

			#endregion

			#region Constructors.

			public PayslipRecord(long id, DateTime periodEndDate)
			{
				this.Id = id;
				this.PeriodEndDate = periodEndDate;
			}

			#endregion
		}

		#endregion

		#region Methods.

		/// <summary>
		/// Loads allowances dated on or after the payroll calendar start and appends each to the
		/// employee whose Id equals the row's EmployeeId.
		/// </summary>
		private static void ImportRemoteWorkingAllowances(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();
			// Dates are written as yyyy-MM-dd so that, for values stored in that text form,
			// SQLite's string comparison follows date order.
			command.CommandText = string.Format("SELECT * FROM RemoteWorkingAllowances WHERE Date >= '{0:yyyy-MM-dd}'", Constants.StartOfPayrollCalendar);

			using (SQLiteDataReader dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					// The cast unboxes EmployeeId as a long, so the column must hold a non-null
					// integer; the lookup scans the whole employee list for every row.
					Employee employee = employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);
					if (employee != null)
					{
						RemoteWorkingAllowance allowance = new RemoteWorkingAllowance();
						// Each call copies one column into the property of the same name and
						// leaves the property untouched when the column is absent or null.
						GetDataReaderFieldValue(dr, "Id", allowance);
						GetDataReaderFieldValue(dr, "Description", allowance);
						GetDataReaderFieldValue(dr, "DailyRate", allowance);
						GetDataReaderFieldValue(dr, "NumberOfDays", allowance);
						GetDataReaderFieldValue(dr, "TaxableValue", allowance);
						GetDataReaderFieldValue(dr, "NonTaxableValue", allowance);
						GetDataReaderFieldValue(dr, "Date", allowance);
						GetDataReaderFieldValue(dr, "OriginalDateSubmitted", allowance);
						GetDataReaderFieldValue(dr, "MostRecentDateSubmitted", allowance);
						GetDataReaderFieldValue(dr, "MostRecentSubmissionMethod", allowance);

						employee.RemoteWorkingAllowances.Add(allowance);
					}
				}

				dr.Close();
			}
		}

		/// <summary>
		/// Loads travel and subsistence expenses with the same date limit, owner matching and drop
		/// rule as the remote working allowances.
		/// </summary>
		private static void ImportTravelAndSubsistenceExpenses(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();
			command.CommandText = string.Format("SELECT * FROM TravelAndSubsistenceExpenses WHERE Date >= '{0:yyyy-MM-dd}'", Constants.StartOfPayrollCalendar);

			using (SQLiteDataReader dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					Employee employee = employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);
					if (employee != null)
					{
						TravelAndSubsistenceExpense expense = new TravelAndSubsistenceExpense();
						GetDataReaderFieldValue(dr, "Id", expense);
						GetDataReaderFieldValue(dr, "IsReimbursement", expense);
						GetDataReaderFieldValue(dr, "Description", expense);
						GetDataReaderFieldValue(dr, "Value", expense);
						GetDataReaderFieldValue(dr, "Date", expense);
						GetDataReaderFieldValue(dr, "TravelVouched", expense);
						GetDataReaderFieldValue(dr, "TravelUnvouched", expense);
						GetDataReaderFieldValue(dr, "SubsistenceVouched", expense);
						GetDataReaderFieldValue(dr, "SubsistenceUnvouched", expense);
						GetDataReaderFieldValue(dr, "SiteBasedEmployeeCosts", expense);
						GetDataReaderFieldValue(dr, "EmergencyTravel", expense);
						GetDataReaderFieldValue(dr, "EatingOnSite", expense);
						GetDataReaderFieldValue(dr, "OriginalDateSubmitted", expense);
						GetDataReaderFieldValue(dr, "MostRecentDateSubmitted", expense);
						GetDataReaderFieldValue(dr, "MostRecentSubmissionMethod", expense);

						employee.TravelAndSubsistenceExpenses.Add(expense);
					}
				}

				dr.Close();
			}
		}

		/// <summary>
		/// Loads calendar days for matching employees, reaching three years before the payroll
		/// calendar start and skipping rows with no date.
		/// </summary>
		private static void ImportDays(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();
			command.CommandText = string.Format("SELECT * FROM Days WHERE [Date] IS NOT NULL AND [Date] >= '{0:yyyy-MM-dd}'", Constants.StartOfPayrollCalendar.AddYears(-3));

			using (SQLiteDataReader dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					Employee employee = employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);
					if (employee != null)
					{
						Day day = new Day();
						GetDataReaderFieldValue(dr, "Id", day, "Id");
						GetDataReaderFieldValue(dr, "IsWorkingDay", day);
						GetDataReaderFieldValue(dr, "IsHolidayLeave", day);
						GetDataReaderFieldValue(dr, "IsUnpaidLeave", day);
						GetDataReaderFieldValue(dr, "IsAbsent", day);
						GetDataReaderFieldValue(dr, "IsStrike", day);
						GetDataReaderFieldValue(dr, "IsParentingLeave", day);
						GetDataReaderFieldValue(dr, "IsUserDefinedLeave1", day);
						GetDataReaderFieldValue(dr, "IsUserDefinedLeave2", day);
						GetDataReaderFieldValue(dr, "IsUserDefinedLeave3", day);
						GetDataReaderFieldValue(dr, "IsUserDefinedLeave4", day);
						GetDataReaderFieldValue(dr, "IsUserDefinedLeave5", day);
						GetDataReaderFieldValue(dr, "IsUserDefinedLeave6", day);
						GetDataReaderFieldValue(dr, "IsUserDefinedLeave7", day);
						GetDataReaderFieldValue(dr, "IsUserDefinedLeave8", day);
						GetDataReaderFieldValue(dr, "IsUserDefinedLeave9", day);
						GetDataReaderFieldValue(dr, "IsSick", day);
						GetDataReaderFieldValue(dr, "IsCertified", day);
						GetDataReaderFieldValue(dr, "NumberOfDays", day);
						GetDataReaderFieldValue(dr, "NumberOfHours", day);
						GetDataReaderFieldValue(dr, "Date", day);
						GetDataReaderFieldValue(dr, "Notes", day);

						employee.Days.Add(day);
					}
				}

				dr.Close();
			}
		}

		/// <summary>
		/// Fills each employee's PastPayslips in two passes: first rows stored in the PastPayslips
		/// table, then summaries built from closed payslips. Both are appended to the same list, so
		/// stored entries come before the computed ones.
		/// </summary>
		private static void ImportPastPayslips(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();
			// Stored past payslips are kept back to seven years before the payroll calendar start,
			// and rows without a pay date are excluded.
			command.CommandText = string.Format("SELECT * FROM [PastPayslips] WHERE PayDate IS NOT NULL AND PayDate >= '{0:yyyy-MM-dd}'", Constants.StartOfPayrollCalendar.AddYears(-7));

			using (SQLiteDataReader dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					Employee employee = employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);
					if (employee != null)
					{
						PastPayslip pastPayslip = new PastPayslip();
						GetDataReaderFieldValue(dr, "NumberOfHoursWorked", pastPayslip);
						GetDataReaderFieldValue(dr, "NumberOfAccrueAnnualLeaveHoursWorked", pastPayslip);
						GetDataReaderFieldValue(dr, "NumberOfOvertimeHoursWorked", pastPayslip);
						GetDataReaderFieldValue(dr, "PeriodType", pastPayslip);
						GetDataReaderFieldValue(dr, "PeriodStartDate", pastPayslip);
						GetDataReaderFieldValue(dr, "PeriodEndDate", pastPayslip);
						GetDataReaderFieldValue(dr, "PayDate", pastPayslip);

						employee.PastPayslips.Add(pastPayslip);
					}
				}

				dr.Close();
			}

			// Reuses the command after the first reader has closed. The CASE passes PeriodTypeId
			// 1, 2, 3 and 5 through as the same numbers and yields NULL for any other id, which
			// leaves PeriodType unset. IFNULL turns a payslip with no hourly payments into 0 hours
			// rather than NULL. Overtime counts standard-rate hours with a multiplier above 1,
			// hours on a rate marked overtime, or hours flagged CustomIsOvertime. The LEFT OUTER
			// JOIN keeps payments that have no rate row. Only closed payslips are read, ordered by
			// period end date and then employee, with no date limit.
			command.CommandText = string.Format(@"SELECT
				CASE Periods.PeriodTypeId WHEN {0} THEN {1} WHEN {2} THEN {3} WHEN {4} THEN {5} WHEN {6} THEN {7} END PeriodType,
				Payslips.EmployeeId, 
				Periods.StartDate PeriodStartDate, 
				Periods.EndDate PeriodEndDate, 
				(SELECT IFNULL(SUM(Hours), 0) FROM HourlyPayments WHERE HourlyPayments.PayslipId = Payslips.Id) NumberOfHoursWorked, 
				(SELECT IFNULL(SUM(Hours), 0) FROM HourlyPayments WHERE HourlyPayments.PayslipId = Payslips.Id AND HourlyPayments.IsAccrueAnnualLeave = 1) NumberOfAccrueAnnualLeaveHoursWorked, 
				(SELECT IFNULL(SUM(Hours), 0) FROM HourlyPayments LEFT OUTER JOIN HourlyRates ON HourlyPayments.HourlyRateId = HourlyRates.Id WHERE HourlyPayments.PayslipId = Payslips.Id AND ((HourlyPayments.IsUsingStandardRate = 1 AND HourlyPayments.Multiplier > 1) OR (HourlyRates.IsOvertime = 1) OR (HourlyPayments.CustomIsOvertime = 1))) NumberOfOvertimeHoursWorked, 
				Payslips.PayDate
				FROM Payslips INNER JOIN Periods ON Payslips.PeriodId = Periods.Id
				WHERE Payslips.IsOpen = 0 ORDER BY Periods.EndDate, Payslips.EmployeeId", 1L, 1, 2L, 2, 3L, 3, 5L, 5);

			// Rows are mapped exactly as in the first pass because the query aliases its columns
			// to the same names.
			using (SQLiteDataReader dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					Employee employee = employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);
					if (employee != null)
					{
						PastPayslip pastPayslip = new PastPayslip();
						GetDataReaderFieldValue(dr, "NumberOfHoursWorked", pastPayslip);
						GetDataReaderFieldValue(dr, "NumberOfAccrueAnnualLeaveHoursWorked", pastPayslip);
						GetDataReaderFieldValue(dr, "NumberOfOvertimeHoursWorked", pastPayslip);
						GetDataReaderFieldValue(dr, "PeriodType", pastPayslip);
						GetDataReaderFieldValue(dr, "PeriodStartDate", pastPayslip);
						GetDataReaderFieldValue(dr, "PeriodEndDate", pastPayslip);
						GetDataReaderFieldValue(dr, "PayDate", pastPayslip);

						employee.PastPayslips.Add(pastPayslip);
					}
				}

				dr.Close();
			}
		}

		/// <summary>
		/// Loads every report row without filtering; column associations are attached later by
		/// ImportReportColumnAssociations.
		/// </summary>
		private static void ImportReports(SQLiteConnection connection, List<Report> reports)
		{
			SQLiteCommand command = connection.CreateCommand();
			command.CommandText = "SELECT * FROM Reports";

			using (SQLiteDataReader dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					Report report = new Report();
					GetDataReaderFieldValue(dr, "Id", report);
					// Every occurrence of "PRD" in the name becomes "ASC", so "X PRD" is stored as
					// "X ASC". The string cast is safe because null values are skipped before the
					// conversion runs.
					GetDataReaderFieldValue(dr, "Name", report, v => ((string)v).Replace("PRD", "ASC"));
					GetDataReaderFieldValue(dr, "PeriodTypeId", report);
					GetDataReaderFieldValue(dr, "TaxPeriodTypeId", report);
					GetDataReaderFieldValue(dr, "ShowDepartments", report);
					GetDataReaderFieldValue(dr, "ShowResultsFor", report);
					GetDataReaderFieldValue(dr, "ShowIndividualResultsForEachPeriod", report);
					GetDataReaderFieldValue(dr, "ShowAggregateResults", report);
					GetDataReaderFieldValue(dr, "ShowSumResultsForEachPeriod", report);
					GetDataReaderFieldValue(dr, "ShowAverageResultsForEachPeriod", report);
					GetDataReaderFieldValue(dr, "ShowMinimumResultsForEachPeriod", report);
					GetDataReaderFieldValue(dr, "ShowMaximumResultsForEachPeriod", report);
					GetDataReaderFieldValue(dr, "ShowSumResultsForAllPeriods", report);
					GetDataReaderFieldValue(dr, "IsIgnoreZeroPayslips", report);
					GetDataReaderFieldValue(dr, "IsRollUpPrePay", report);
					GetDataReaderFieldValue(dr, "IsUserDefinedColumnOrderings", report);
					GetDataReaderFieldValue(dr, "IsSaved", report);
					GetDataReaderFieldValue(dr, "IsFavourite", report);
					GetDataReaderFieldValue(dr, "CloudIsVisible", report);

					reports.Add(report);
				}

				dr.Close();
			}
		}

		/// <summary>
		/// Must run after ImportReports, since each association is attached to a report already in
		/// the list; associations whose ReportId matches no report are dropped.
		/// </summary>
		private static void ImportReportColumnAssociations(SQLiteConnection connection, List<Report> reports)
		{
			SQLiteCommand command = connection.CreateCommand();
			command.CommandText = "SELECT * FROM ReportColumnAssociations";

			using (SQLiteDataReader dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					// ReportId must be a non-null integer for the unboxing cast to succeed.
					Report report = reports.FirstOrDefault(e => e.Id == (long)dr["ReportId"]);
					if (report != null)
					{
						ReportColumnAssociation reportColumnAssociation = new ReportColumnAssociation();
						GetDataReaderFieldValue(dr, "Id", reportColumnAssociation);
						GetDataReaderFieldValue(dr, "ReportId", reportColumnAssociation);
						GetDataReaderFieldValue(dr, "ColumnName", reportColumnAssociation);
						GetDataReaderFieldValue(dr, "Width", reportColumnAssociation);
						GetDataReaderFieldValue(dr, "Order", reportColumnAssociation);
						GetDataReaderFieldValue(dr, "ResultsOrderPriority", reportColumnAssociation);
						GetDataReaderFieldValue(dr, "IsReverseResultsOrder", reportColumnAssociation);

						report.ColumnAssociations.Add(reportColumnAssociation);
					}
				}

				dr.Close();
			}
		}

		/// <summary>
		/// Loads employer calendar notes from three years before the payroll calendar start,
		/// skipping rows with no date; the notes have no owner to match.
		/// </summary>
		private static void ImportEmployerCalendarNotes(SQLiteConnection connection, List<EmployerCalendarNote> employerCalendarNotes)
		{
			SQLiteCommand command = connection.CreateCommand();
			command.CommandText = string.Format("SELECT * FROM [EmployerCalendarNotes] WHERE [Date] IS NOT NULL AND [Date] >= '{0:yyyy-MM-dd}'", Constants.StartOfPayrollCalendar.AddYears(-3));

			using (SQLiteDataReader dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					EmployerCalendarNote employerCalendarNote = new EmployerCalendarNote();
					GetDataReaderFieldValue(dr, "Id", employerCalendarNote);
					GetDataReaderFieldValue(dr, "Date", employerCalendarNote);
					GetDataReaderFieldValue(dr, "Content", employerCalendarNote);

					employerCalendarNotes.Add(employerCalendarNote);
				}

				dr.Close();
			}
		}

		/// <summary>
		/// Loads every saved string row into the list unfiltered.
		/// </summary>
		private static void ImportSavedStrings(SQLiteConnection connection, List<SavedString> savedStrings)
		{
			SQLiteCommand command = connection.CreateCommand();
			command.CommandText = "SELECT * FROM [SavedStrings]";

			using (SQLiteDataReader dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					SavedString savedString = new SavedString();
					GetDataReaderFieldValue(dr, "Id", savedString);
					GetDataReaderFieldValue(dr, "Key", savedString);
					GetDataReaderFieldValue(dr, "Value", savedString);
					GetDataReaderFieldValue(dr, "DateLastUsed", savedString);

					savedStrings.Add(savedString);
				}

				dr.Close();
			}
		}

		/// <summary>
		/// Rounds down, so step 3 of 7 gives 300 / 7 = 42.857 and returns 42, and step equal to
		/// numberOfSteps gives 100. numberOfSteps must be non-zero.
		/// </summary>
		private static int GetPercentage(int numberOfSteps, int step)
		{
			return (int)Math.Floor(((double)step * 100) / numberOfSteps);
		}

		/// <summary>
		/// Shorthand for the overload below, used when the property name equals the column name.
		/// </summary>
		private static bool GetDataReaderFieldValue(SQLiteDataReader dataReader, string fieldName, object target, Func<object, object> conversionFunction = null)
		{
			return GetDataReaderFieldValue(dataReader, fieldName, target, fieldName, conversionFunction);
		}

		/// <summary>
		/// Returns true only when a non-null value was assigned to the target. A missing column
		/// logs a warning and returns false, and a null value returns false silently. In both cases
		/// the target keeps its current value.
		/// </summary>
		private static bool GetDataReaderFieldValue(SQLiteDataReader dataReader, string fieldName, object target, string propertyName, Func<object, object> conversionFunction = null)
		{
			bool found = false;

			for (int i = 0; i < dataReader.FieldCount; i++)
			{
				// Column names are matched ignoring case, so "employeeid" finds EmployeeId.
				if (String.Compare(dataReader.GetName(i), fieldName, StringComparison.OrdinalIgnoreCase) == 0)
				{
					found = true;
					break;
				}
			}

			if (!found)
			{
				Console.WriteLine("WARNING: '{0}' field does not exist in data reader.", fieldName);
				return false;
			}

			object value = dataReader[fieldName];
			// A NULL column comes back as DBNull, which must not be passed to the conversion or
			// assigned to the property.
			if (value == null || value is DBNull)
			{
				return false;
			}

			if (conversionFunction != null)
			{
				// The conversion sees only non-null values, and its result replaces the raw column
				// value before assignment.
				value = conversionFunction.Invoke(value);
			}

			ReflectionUtilities.SetValue(target, propertyName, value);

			return true;
		}

		/// <summary>
		/// Reads the schema version from Employers and applies each pending change inside one
		/// transaction. Returns CurrentDatabaseVersion when anything changed, or null when the
		/// database was already current.
		/// </summary>
		public static int? UpgradeDatabase(SQLiteConnection connection)
		{
			bool upgradedDatabase = false;

			long databaseVersion;
			using (SQLiteCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT [DatabaseVersion] FROM [Employers]";

				using (SQLiteDataReader dr = command.ExecuteReader())
				{
					// The result of Read is not checked, so Employers must contain at least one
					// row; the version is taken from the first row returned.
					dr.Read();
					databaseVersion = dr.GetInt64(0);
					dr.Close();
				}
			}

			// Grouping the schema change and the version update in one transaction means they are
			// committed together.
			using (SQLiteTransaction transaction = connection.BeginTransaction())
			{
				using (SQLiteCommand command = connection.CreateCommand())
				{
					// Version 2.
					if (databaseVersion < 2)
					{
						// A version-1 database gains a non-null column, and existing rows receive
						// the default value 1.
						command.CommandText = "ALTER TABLE [Employers] ADD COLUMN [IsUpgradeToVersion2] bit DEFAULT 1 NOT NULL";
						command.ExecuteNonQuery();

						upgradedDatabase = true;
					}

					// After any upgrade, every Employers row records the version it came from,
					// then takes CurrentDatabaseVersion. For example, version 1 stores
					// PreviousDatabaseVersion = 1 and the method returns CurrentDatabaseVersion.
					if (upgradedDatabase)
					{
						command.CommandText = string.Format("UPDATE [Employers] SET [PreviousDatabaseVersion] = {0}", databaseVersion);
						command.ExecuteNonQuery();

						command.CommandText = string.Format("UPDATE [Employers] SET [DatabaseVersion] = {0}", CurrentDatabaseVersion);
						command.ExecuteNonQuery();

						Console.WriteLine("Upgraded database to version {0}.", CurrentDatabaseVersion);
					}
				}

				// Commits even when no change was made, which leaves the database as it was.
				transaction.Commit();
			}

			// A database already at version 2 or later reaches here unchanged and yields null.
			if (!upgradedDatabase)
			{
				return default(int?);
			}

			return CurrentDatabaseVersion;
		}

		#endregion

		#region Event handling.

		/// <summary>
		/// The null-conditional call lets property changes be raised when no handler is subscribed.
		/// </summary>
		private void OnPropertyChanged(string propertyName)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Raised before a property changes, under the same no-subscriber rule as
		/// OnPropertyChanged.
		/// </summary>
		private void OnPropertyChanging(string propertyName)
		{
			this.PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
		}

		#endregion
	}
}
