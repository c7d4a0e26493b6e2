/*
 * Loads payroll records from an SQLite database into in-memory objects: shared parental leave for
 * adoption, days, auto-enrolments, pension account values, past payslips, reports and their
 * columns, HMRC payment periods and saved strings. Most importers run one query, find the
 * already-loaded parent for each row by id, and copy named columns onto a new object through
 * GetDataReaderFieldValue, which uses reflection and the Convert helper. Rows whose parent is not
 * in the supplied list are skipped. Some importers depend on earlier ones: enrolments need schemes
 * with ImportedId set, and column associations need ImportReports to have filled the report list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using Belvovan.BrightPay.Cloud.Common;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Helpers;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Importing
{
	public partial class BrightPayImporter : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Runs two passes on one command: leave records first, then their blocks. Blocks attach
		/// only to leaves kept in the first pass, so a leave whose employee was not found also
		/// loses its blocks.
		/// </summary>
		private static void ImportSharedParentalLeavesForAdoption(SQLiteConnection connection, List<Employee> employees)
		{
			var command = connection.CreateCommand();
			// Holds only leaves that were attached to a known employee, and is the lookup list for
			// the block pass.
			var allSharedParentalLeavesForAdoption = new List<SharedParentalLeaveForAdoption>();
			command.CommandText = @"SELECT * FROM SharedParentalLeavesForAdoption";
			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					// This is a linear search per row, and the cast needs EmployeeId to be a
					// non-null integer column; a NULL would make the cast throw.
					var employee = employees.FirstOrDefault(e => e.Id == (long) dr["EmployeeId"]);
					if (employee != null)
					{
						var sharedParentalLeaveForAdoption = new SharedParentalLeaveForAdoption();
						// With no property name the column is copied into the property of the same
						// name; a missing column or property only writes a console warning.
						GetDataReaderFieldValue(dr, "Id", sharedParentalLeaveForAdoption);
						GetDataReaderFieldValue(dr, "IsAdopter", sharedParentalLeaveForAdoption);
						GetDataReaderFieldValue(dr, "IsBindingNoticeHeld", sharedParentalLeaveForAdoption);
						GetDataReaderFieldValue(dr, "MatchingDate", sharedParentalLeaveForAdoption);
						GetDataReaderFieldValue(dr, "MatchingWeek", sharedParentalLeaveForAdoption);
						GetDataReaderFieldValue(dr, "PlacementDate", sharedParentalLeaveForAdoption);
						GetDataReaderFieldValue(dr, "StatutoryAdoptionPayStartDate", sharedParentalLeaveForAdoption);
						GetDataReaderFieldValue(dr, "StatutoryAdoptionPayEndDate", sharedParentalLeaveForAdoption);
						GetDataReaderFieldValue(dr, "AdopterReturnToWorkDate", sharedParentalLeaveForAdoption);
						GetDataReaderFieldValue(dr, "AdopterDeathDate", sharedParentalLeaveForAdoption);
						GetDataReaderFieldValue(dr, "PartnerNationalInsuranceNumber", sharedParentalLeaveForAdoption);
						GetDataReaderFieldValue(dr, "PartnerName", sharedParentalLeaveForAdoption);
						GetDataReaderFieldValue(dr, "PartnerMiddleName", sharedParentalLeaveForAdoption);
						GetDataReaderFieldValue(dr, "PartnerSurname", sharedParentalLeaveForAdoption);
						GetDataReaderFieldValue(dr, "IsUsingCalculatedAverageWeeklyEarnings", sharedParentalLeaveForAdoption);
						GetDataReaderFieldValue(dr, "AverageWeeklyEarnings", sharedParentalLeaveForAdoption);
						GetDataReaderFieldValue(dr, "OverridingAverageWeeklyEarnings", sharedParentalLeaveForAdoption);
						employee.SharedParentalLeavesForAdoption.Add(sharedParentalLeaveForAdoption);
						allSharedParentalLeavesForAdoption.Add(sharedParentalLeaveForAdoption);
					}
				}
				dr.Close();
			}

			// Reusing the command is possible because the first reader was closed and disposed at
			// the end of its using block.
			command.CommandText = @"SELECT * FROM SharedParentalLeaveForAdoptionBlocks";
			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					// Blocks are matched by the Id that the first pass copied onto each leave
					// object.
					var sharedParentalLeaveForAdoption =
						allSharedParentalLeavesForAdoption.FirstOrDefault(
							e => e.Id == (long) dr["SharedParentalLeaveForAdoptionId"]);

					if (sharedParentalLeaveForAdoption != null)
					{
						var sharedParentalLeaveForAdoptionBlock = new SharedParentalLeaveForAdoptionBlock();
						GetDataReaderFieldValue(dr, "Id", sharedParentalLeaveForAdoptionBlock);
						GetDataReaderFieldValue(dr, "StartDate", sharedParentalLeaveForAdoptionBlock);
						GetDataReaderFieldValue(dr, "EndDate", sharedParentalLeaveForAdoptionBlock);
						GetDataReaderFieldValue(dr, "IsPartner", sharedParentalLeaveForAdoptionBlock);
						sharedParentalLeaveForAdoption.Blocks.Add(sharedParentalLeaveForAdoptionBlock);
					}
				}
				dr.Close();
			}
		}

		/// <summary>
		/// Copies each Days row onto a Day for its employee; every column goes into the property
		/// with the same name.
		/// </summary>
		private static void ImportDays(SQLiteConnection connection, List<Employee> employees)
		{
			var command = connection.CreateCommand();
			command.CommandText = @"SELECT * FROM Days";
			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					var employee = employees.FirstOrDefault(e => e.Id == (long) dr["EmployeeId"]);
					if (employee != null)
					{
						var day = new Day();
						GetDataReaderFieldValue(dr, "Id", day, "Id");
						GetDataReaderFieldValue(dr, "IsWorkingDay", day, "IsWorkingDay");
						GetDataReaderFieldValue(dr, "IsHolidayLeave", day, "IsHolidayLeave");
						GetDataReaderFieldValue(dr, "IsUnpaidLeave", day, "IsUnpaidLeave");
						GetDataReaderFieldValue(dr, "IsAbsent", day, "IsAbsent");
						GetDataReaderFieldValue(dr, "IsStrike", day, "IsStrike");
						GetDataReaderFieldValue(dr, "IsParentingLeave", day, "IsParentingLeave");
						GetDataReaderFieldValue(dr, "IsKeepInTouchDay", day, "IsKeepInTouchDay");
						GetDataReaderFieldValue(dr, "IsSick", day, "IsSick");
						GetDataReaderFieldValue(dr, "IsSspPeriodOfIncapacityToWork", day, "IsSspPeriodOfIncapacityToWork");
						GetDataReaderFieldValue(dr, "IsSspWaitingDay", day, "IsSspWaitingDay");
						GetDataReaderFieldValue(dr, "IsSspPayDay", day, "IsSspPayDay");
						GetDataReaderFieldValue(dr, "MppMaternityLeaveId", day, "MppMaternityLeaveId");
						GetDataReaderFieldValue(dr, "NumberOfDays", day, "NumberOfDays");
						GetDataReaderFieldValue(dr, "NumberOfHours", day, "NumberOfHours");
						GetDataReaderFieldValue(dr, "Date", day, "Date");
						GetDataReaderFieldValue(dr, "Notes", day, "Notes");
						employee.Days.Add(day);
					}
				}
				dr.Close();
			}
		}

		private static void ImportAeEnrolments(SQLiteConnection connection, List<Employee> employees,
			List<AeQualifyingScheme> aeQualifyingSchemes)
		{
			var command = connection.CreateCommand();
			command.CommandText = @"SELECT * FROM AeEnrolments";
			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					var employee = employees.FirstOrDefault(e => e.Id == (long) dr["EmployeeId"]);
					if (employee != null)
					{
						// Every imported enrolment is flagged as started in a previous year,
						// whatever the row contains. The row Id goes into ImportedId, not Id.
						var aeEnrolment = new AeEnrolment {IsStartedInPreviousYear = true};
						GetDataReaderFieldValue(dr, "Id", aeEnrolment, "ImportedId");
						GetDataReaderFieldValue(dr, "OverridingAeWorkerCategory", aeEnrolment);
						GetDataReaderFieldValue(dr, "AssessmentDate", aeEnrolment);
						GetDataReaderFieldValue(dr, "DeferralDate", aeEnrolment);
						GetDataReaderFieldValue(dr, "EnrolmentDate", aeEnrolment);
						GetDataReaderFieldValue(dr, "OptInDate", aeEnrolment);
						GetDataReaderFieldValue(dr, "JoinDate", aeEnrolment);
						GetDataReaderFieldValue(dr, "OptOutDate", aeEnrolment);
						GetDataReaderFieldValue(dr, "OptOutReference", aeEnrolment);
						GetDataReaderFieldValue(dr, "CessationDate", aeEnrolment);
						GetDataReaderFieldValue(dr, "IsPostponementLetterSent", aeEnrolment);
						GetDataReaderFieldValue(dr, "IsEnrolmentLetterSent", aeEnrolment);
						GetDataReaderFieldValue(dr, "CloudPostponementLetterAvailabilityDate", aeEnrolment);
						GetDataReaderFieldValue(dr, "CloudEnrolmentLetterAvailabilityDate", aeEnrolment);
						GetDataReaderFieldValue(dr, "SubmissionStatus", aeEnrolment);
						GetDataReaderFieldValue(dr, "SubmissionDate", aeEnrolment);
						GetDataReaderFieldValue(dr, "ExternalIdentifier", aeEnrolment);
						GetDataReaderFieldValue(dr, "Attributes", aeEnrolment);
						employee.Enrolments.Add(aeEnrolment);

						// Link enrolment with moved scheme
						if (dr["AeQualifyingSchemeId"] != null && !(dr["AeQualifyingSchemeId"] is DBNull))
						{
							var replacementAeQualifyingScheme =
								aeQualifyingSchemes.FirstOrDefault(e => e.ImportedId == (long) dr["AeQualifyingSchemeId"]);

							replacementAeQualifyingScheme?.Enrolments.Add(aeEnrolment);
						}
					}
				}
				dr.Close();
			}
		}

		private static void ImportAeAccountFieldValues(SQLiteConnection connection, List<Employee> employees)
		{
			var command = connection.CreateCommand();
			// For each employee and field, keeps one value from closed payslips (IsOpen = 0),
			// limited to the persistent field codes joined as integers into the IN list; for
			// example, codes 3 and 7 give IN (3,7). Because the query uses MAX, SQLite takes the
			// bare Value column from the row with the latest period end date. LatestPeriodEndDate
			// is selected but never copied.
			command.CommandText = @"SELECT Payslips.EmployeeId, AeAccountFieldValues.Field, AeAccountFieldValues.Value, MAX(Periods.EndDate) LatestPeriodEndDate " +
			                      @"FROM AeAccountFieldValues INNER JOIN Payslips ON AeAccountFieldValues.PayslipId = Payslips.Id INNER JOIN Periods ON Payslips.PeriodId = Periods.Id " +
			                      @"WHERE Payslips.IsOpen = 0 AND AeAccountFieldValues.Field IN (" +
			                      string.Join(@",", AeAccountFieldDefinition.GetPersistentAeAccountFields().Cast<int>()) + @") GROUP BY Payslips.EmployeeId, AeAccountFieldValues.Field";
			// Only Field and Value are copied onto the new account value; the grouping yields at
			// most one value per employee and field.
			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					var employee = employees.FirstOrDefault(e => e.Id == (long) dr["EmployeeId"]);
					if (employee != null)
					{
						var aeAccountFieldValue = new AeAccountFieldValue();
						GetDataReaderFieldValue(dr, "Field", aeAccountFieldValue);
						GetDataReaderFieldValue(dr, "Value", aeAccountFieldValue);
						employee.AeAccountFieldValues.Add(aeAccountFieldValue);
					}
				}
				dr.Close();
			}
		}

		/// <summary>
		/// Fills each employee's PastPayslips from two sources in turn: rows of the PastPayslips
		/// table first, then closed payslips converted into the same shape. Both are appended to
		/// the same list.
		/// </summary>
		private static void ImportPastPayslips(SQLiteConnection connection, List<Employee> employees)
		{
			// Imported past payslips from import files.
			var command = connection.CreateCommand();
			// The square brackets quote the table name for SQLite.
			command.CommandText = @"SELECT * FROM [PastPayslips]";
			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					var employee = employees.FirstOrDefault(e => e.Id == (long) dr["EmployeeId"]);
					if (employee != null)
					{
						var pastPayslip = new PastPayslip();
						GetDataReaderFieldValue(dr, "NicablePay", pastPayslip);
						GetDataReaderFieldValue(dr, "EmployeePensionablePay", pastPayslip);
						GetDataReaderFieldValue(dr, "EmployerPensionablePay", pastPayslip);
						GetDataReaderFieldValue(dr, "NumberOfHoursWorked", pastPayslip);
						GetDataReaderFieldValue(dr, "NumberOfOvertimeHoursWorked", pastPayslip);
						GetDataReaderFieldValue(dr, "PeriodType", pastPayslip);
						GetDataReaderFieldValue(dr, "PeriodStartDate", pastPayslip);
						GetDataReaderFieldValue(dr, "PeriodEndDate", pastPayslip);
						GetDataReaderFieldValue(dr, "AeStatus", pastPayslip);
						GetDataReaderFieldValue(dr, "AeWorkerCategory", pastPayslip);
						GetDataReaderFieldValue(dr, "AeDeferralDate", pastPayslip);
						GetDataReaderFieldValue(dr, "PayDate", pastPayslip);
						employee.PastPayslips.Add(pastPayslip);
					}
				}
				dr.Close();
			}

			// Import closed payslips as past payslips
			command.CommandText =
				@"SELECT
				CASE Periods.PeriodTypeId WHEN 1 THEN 0 WHEN 2 THEN 1 WHEN 3 THEN 2 WHEN 5 THEN 3 WHEN 7 THEN 4 WHEN 20 THEN 5 END PeriodType,
				Payslips.EmployeeId, Periods.StartDate PeriodStartDate, Periods.EndDate PeriodEndDate, 
				(SELECT IFNULL(SUM(Hours), 0) FROM HourlyPayments WHERE HourlyPayments.PayslipId = Payslips.Id) NumberOfHoursWorked, 
				(SELECT IFNULL(SUM(Hours), 0) FROM HourlyPayments LEFT OUTER JOIN HourlyRates ON HourlyPayments.HourlyRateId = HourlyRates.Id WHERE HourlyPayments.PayslipId = Payslips.Id AND ((HourlyPayments.IsUsingStandardRate = 1 AND HourlyPayments.Multiplier > 1) OR (HourlyRates.IsOvertime = 1) OR (HourlyPayments.CustomIsOvertime = 1))) NumberOfOvertimeHoursWorked, 
				Payslips.NicablePay, Payslips.EmployerPensionablePay, Payslips.EmployeePensionablePay, CASE Payslips.AeStatus WHEN 5 THEN 1 WHEN 16 THEN 1 ELSE Payslips.AeStatus END AeStatus, Payslips.AeWorkerCategory, AeEnrolments.DeferralDate AS [AeDeferralDate], Payslips.PayDate
				FROM Payslips INNER JOIN Periods ON Payslips.PeriodId = Periods.Id
					LEFT OUTER JOIN AeEnrolments ON Payslips.AeEnrolmentId = AeEnrolments.Id
				WHERE Payslips.IsOpen = 0 ORDER BY Periods.EndDate, Payslips.EmployeeId";

			// The query maps PeriodTypeId to PeriodType 0 to 5 (1→0, 2→1, 3→2, 5→3, 7→4, 20→5);
			// any other id gives NULL, which is skipped, so PeriodType keeps its default. AeStatus
			// 5 and 16 become 1. Hours default to 0 when there are no hourly payments. Overtime
			// counts standard-rate hours with a multiplier above 1, hours at rates flagged as
			// overtime, and custom overtime hours. The deferral date is NULL when no enrolment is
			// linked.
			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					// Because the query orders rows by period end date, each employee's closed
					// payslips are appended in period order after that employee's imported ones.
					var employee = employees.FirstOrDefault(e => e.Id == (long) dr["EmployeeId"]);
					if (employee != null)
					{
						var pastPayslip = new PastPayslip();
						GetDataReaderFieldValue(dr, "NicablePay", pastPayslip);
						GetDataReaderFieldValue(dr, "EmployeePensionablePay", pastPayslip);
						GetDataReaderFieldValue(dr, "EmployerPensionablePay", pastPayslip);
						GetDataReaderFieldValue(dr, "NumberOfHoursWorked", pastPayslip);
						GetDataReaderFieldValue(dr, "NumberOfOvertimeHoursWorked", pastPayslip);
						GetDataReaderFieldValue(dr, "PeriodType", pastPayslip);
						GetDataReaderFieldValue(dr, "PeriodStartDate", pastPayslip);
						GetDataReaderFieldValue(dr, "PeriodEndDate", pastPayslip);
						GetDataReaderFieldValue(dr, "AeStatus", pastPayslip);
						GetDataReaderFieldValue(dr, "AeWorkerCategory", pastPayslip);
						GetDataReaderFieldValue(dr, "AeDeferralDate", pastPayslip);
						GetDataReaderFieldValue(dr, "PayDate", pastPayslip);
						employee.PastPayslips.Add(pastPayslip);
					}
				}
				dr.Close();
			}
		}

		/// <summary>
		/// Every Reports row becomes a Report; there is no parent lookup, so nothing is filtered
		/// out.
		/// </summary>
		private static void ImportReports(SQLiteConnection connection, List<Report> reports)
		{
			var command = connection.CreateCommand();
			command.CommandText = @"SELECT * FROM Reports";
			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					var report = new Report();
					GetDataReaderFieldValue(dr, "Id", report);
					GetDataReaderFieldValue(dr, "Type", report);
					GetDataReaderFieldValue(dr, "Name", report);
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
					GetDataReaderFieldValue(dr, "IsSaved", report);
					GetDataReaderFieldValue(dr, "IsFavourite", report);
					GetDataReaderFieldValue(dr, "CloudIsVisible", report);
					reports.Add(report);
				}
				dr.Close();
			}
		}

		/// <summary>
		/// This must run after ImportReports, because rows whose ReportId matches no loaded report
		/// are dropped. ReportId is used for the lookup and is also copied onto the association.
		/// </summary>
		private static void ImportReportColumnAssociations(SQLiteConnection connection, List<Report> reports)
		{
			var command = connection.CreateCommand();
			command.CommandText = @"SELECT * FROM ReportColumnAssociations";
			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					var report = reports.FirstOrDefault(e => e.Id == (long) dr["ReportId"]);
					if (report != null)
					{
						var reportColumnAssociation = new ReportColumnAssociation();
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
		/// Reads no payment amounts; it only checks which period type is stored and then builds a
		/// fixed yearly schedule of payment periods.
		/// </summary>
		private static void ImportHmrcPayments(SQLiteConnection connection, List<HmrcPayment> hmrcPayments)
		{
			var command = connection.CreateCommand();
			command.CommandText = @"SELECT DISTINCT(PeriodType) FROM HmrcPayments";
			string periodType;
			using (var dr = command.ExecuteReader())
			{
				// An empty table or a NULL first value returns without adding anything. Only the
				// first distinct value is read, so a table with mixed types uses whichever one
				// SQLite returns first.
				if (!dr.Read() || dr.IsDBNull(0))
				{
					dr.Close();
					return;
				}
				periodType = dr[0].ToString();
			}

			// Period end dates are measured from the day before the payroll calendar start. Each
			// AddMonths(i) is taken from that same base, so if the base falls on the 31st, a
			// 30-day month gets the 30th. Any period type other than Month or Quarter adds
			// nothing.
			if (periodType == @"Month")
			{
				var payrollYearStartDate = Constants.StartOfPayrollCalendar;
				var baseDate = payrollYearStartDate.AddDays(-1);
				for (var i = 1; i <= 12; i++)
				{
					hmrcPayments.Add(new HmrcPayment { Id = i, PeriodType = periodType, PeriodEndDate = baseDate.AddMonths(i) });
				}
			}
			else if (periodType == @"Quarter")
			{
				var payrollYearStartDate = Constants.StartOfPayrollCalendar;
				var baseDate = payrollYearStartDate.AddDays(-1);
				// Here i takes the values 3, 6, 9 and 12, giving Ids 1 to 4 with ends three, six,
				// nine and twelve months after the base date.
				for (var i = 3; i <= 12; i += 3)
				{
					hmrcPayments.Add(new HmrcPayment { Id = i / 3, PeriodType = periodType, PeriodEndDate = baseDate.AddMonths(i) });
				}
			}
		}

		/// <summary>
		/// Copies every SavedStrings row into the list, with no filtering.
		/// </summary>
		private static void ImportSavedStrings(SQLiteConnection connection, List<SavedString> savedStrings)
		{
			var command = connection.CreateCommand();
			command.CommandText = @"SELECT * FROM [SavedStrings]";
			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					var savedString = new SavedString();
					GetDataReaderFieldValue(dr, "Id", savedString);
					GetDataReaderFieldValue(dr, "Key", savedString);
					GetDataReaderFieldValue(dr, "Value", savedString);
					savedStrings.Add(savedString);
				}
				dr.Close();
			}
		}

		/// <summary>
		/// Calculates and returns the step as a percentage of the total number of steps.
		/// </summary>
		private static int GetPercentage(int numberOfSteps, int step)
		{
			// The percentage is rounded down: for 7 steps at step 3, 300 / 7 = 42.857, which gives
			// 42.
			return (int) Math.Floor(((step) * 100.0) / numberOfSteps);
		}

		/// <summary>
		/// Copies the specified DataReader field value in the object's corresponding property.
		/// </summary>
		private static bool GetDataReaderFieldValue(SQLiteDataReader dataReader, string fieldName, object target, Func<object, object> conversionFunction = null)
		{
			// Uses the column name as the property name.
			return GetDataReaderFieldValue(dataReader, fieldName, target, fieldName, conversionFunction);
		}

		/// <summary>
		/// Copies the specified DataReader field value in the object's named property.
		/// </summary>
		private static bool GetDataReaderFieldValue(SQLiteDataReader dataReader, string fieldName, object target, string propertyName, Func<object, object> conversionFunction = null)
		{
			// The column is searched case-insensitively first, so a missing column returns false
			// with a warning instead of making the indexer fail.
			var hasField = false;
			for (var i = 0; i < dataReader.FieldCount; i++)
			{
				if (string.Compare(dataReader.GetName(i), fieldName, StringComparison.OrdinalIgnoreCase) != 0) continue;
				hasField = true;
				break;
			}
			if (!hasField)
			{
				Console.WriteLine(@"WARNING: '{0}' field does not exist in data reader.", fieldName);
				return false;
			}

			var value = dataReader[fieldName];
			// A NULL leaves the property at its current value and returns false; the conversion
			// function never receives nulls.
			if (value == null || (value is DBNull)) return false;

			if (conversionFunction != null)
				value = conversionFunction(value);

			// GetProperty looks up a public property by its exact name. A missing property only
			// warns, yet the method still returns true.
			var propertyInfo = target.GetType().GetProperty(propertyName);
			if (propertyInfo == null)
			{
				Console.WriteLine(@"WARNING: '{0}' property does not exist on [{1}].", propertyName, target.GetType());
			}
			else
			{
				// A boxed int cannot be unboxed as long, so it is widened first. Any other value
				// must already be a boxed long, or the cast throws.
				if (propertyInfo.PropertyType == typeof(long) || propertyInfo.PropertyType == typeof(long?))
				{
					if (value is int)
					{
						propertyInfo.SetValue(target, System.Convert.ToInt64((int) value), null);
					}
					else
					{
						propertyInfo.SetValue(target, (long) value, null);
					}
				}
				else
				{
					// All other property types, including enums, nullables and DateTime, go
					// through Convert.
					propertyInfo.SetValue(target, Convert(value, propertyInfo.PropertyType), null);
				}
			}

			return true;
		}

		/// <summary>
		/// Converts a reader value to a property type. Nullable types are unwrapped to their
		/// underlying type, and integer values become enums through Enum.ToObject, since ChangeType
		/// does not produce enums.
		/// </summary>
		private static object Convert(object source, Type destinationType)
		{
			// A null destination type gives null, and so does a null source for a nullable
			// destination.
			if (destinationType == null) return null;
			if (destinationType.IsGenericType && destinationType.GetGenericTypeDefinition() == typeof(Nullable<>))
			{
				if (source == null) return null;
				destinationType = Nullable.GetUnderlyingType(destinationType);
				if (destinationType == null) return null;
			}

			if (source is int && destinationType.IsEnum)
				source = Enum.ToObject(destinationType, (int)source);
			else if (source is long && destinationType.IsEnum)
				source = Enum.ToObject(destinationType, (long)source);

			// ChangeType throws if the value cannot be converted. DateTime results are relabelled
			// as Utc with SpecifyKind, which keeps the clock value and changes only the Kind.
			var result = System.Convert.ChangeType(source, destinationType);
			// Specify the date kind so that is doesn't get messed up (when converted to Cloud DTO, etc.)
			if (result is DateTime)
				if (((DateTime) result).Kind != DateTimeKind.Utc)
					result = DateTime.SpecifyKind((DateTime) result, DateTimeKind.Utc);
			return result;
		}
	}
}
