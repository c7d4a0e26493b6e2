/*
 * Reads employees still on the books from a SQLite payroll database into Employee objects, then
 * attaches department links and resets pay rates from payslip data. ImportEmployees runs one large
 * query in which a non-scheduled payslip's values take precedence over the employee's own values.
 * It fills the caller's employees list, and for each employee with such a payslip it stores a
 * PayslipRecord in payslipRecords under the employee Id. Follow-up queries then read department
 * associations and PeriodPayments for each imported employee. The caller's departments list must
 * already hold Department objects whose ImportedId matches the database DepartmentId, or those
 * associations are dropped.
 */
namespace Belvovan.UK.BrightPay.Data
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Data.SQLite;
	using System.Linq;
	using Belvovan.BrightPay.Cloud.Client;
	using Belvovan.BrightPay.Cloud.Common;
	using Belvovan.BrightPay.Cloud.Data;
	using Belvovan.UK.Workings;
	using Belvovan.Utilities;

	#endregion

	public partial class BrightPayImporter : INotifyPropertyChanged, INotifyPropertyChanging
	{
		/// <summary>
		/// Fills the three caller-owned collections in place and returns nothing. Employees are
		/// appended, and payslipRecords entries are set by indexer, so an existing entry for the
		/// same employee Id is overwritten. The later passes iterate every pair in payslipRecords,
		/// not only the ones added here.
		/// </summary>
		private static void ImportEmployees(SQLiteConnection connection, List<Employee> employees, Dictionary<Int64, PayslipRecord> payslipRecords, List<Department> departments)
		{
			// Records each employee Id in the order first read. It stops a second joined payslip
			// row from creating a duplicate Employee, and it drives the department pass.
			List<Int64> employeeIds = new List<Int64>();

			SQLiteCommand command = connection.CreateCommand();

			// The join yields one row per non-scheduled payslip, or a single payslip-less row.
			// COALESCE and CASE columns prefer the payslip's value and fall back to the
			// employee's, or to the single-row Employers table for the two zero-pay and sick-pay
			// flags. The {0} cut-off is StartOfPayrollCalendar as a yyyy-MM-dd literal. It is used
			// by the leave-date filter and by the student loan test, which sets StudentLoanPlan to
			// 1 when the governing stop date is earlier. IsPeriodOneBasis is always 0, and
			// AeStatus 5 or 16 is read as 1. When HasClosedPayslips is non-zero, only the payslip
			// with the latest period EndDate passes. A payslip-less row for such an employee has a
			// NULL Payslips.Id, so the IN test fails and the employee is left out.
			command.CommandText = string.Format(@"
				SELECT
					Employees.Id,
					Employees.Guid,
					Employees.Title,
					Employees.EncryptedName,
					Employees.EncryptedMiddleName,
					Employees.EncryptedSurname,
					Employees.AddressLine1,
					Employees.AddressLine2, 
					Employees.AddressLine3,
					Employees.AddressLine4,
					Employees.PostCode,
					Employees.Country,
					Employees.Gender,
					Employees.DateOfBirth, 
					Employees.MaritalStatus,
					Employees.Image,
					Employees.EncryptedWorksNumber,
					Employees.Nationality,
					Employees.EncryptedPassportNumber,
					Employees.ForeignCountry,
					Employees.StartDate StartDate,
					Employees.LeaveDate,
					Employees.IsTupe,
					Employees.TupeStartDate,
					Employees.IsMondayWorked,
					Employees.IsTuesdayWorked, 
					Employees.IsWednesdayWorked,
					Employees.IsThursdayWorked,
					Employees.IsFridayWorked,
					Employees.IsSaturdayWorked,
					Employees.IsSundayWorked,
					Employees.AnnualLeaveEntitlementCalculationMethod,
					Employees.LeaveYearStartDay,
					Employees.AnnualLeaveWeeksAllowance,
					Employees.NumberOfAnnualLeaveDaysFromPreviousYear,
					Employees.NumberOfAnnualLeaveHoursFromPreviousYear,
					Employees.NumberOfAnnualLeaveDaysInYear,
					Employees.NumberOfHoursInDay,
					Employees.IsAnnualLeaveCarriedOver,
					COALESCE(Payslips.TaxCode, Employees.TaxCode) TaxCode,
					0 IsPeriodOneBasis,
					Employees.EncryptedNationalInsuranceNumber,
					COALESCE(Payslips.NationalInsuranceAge, Employees.NationalInsuranceAge) NationalInsuranceAge,
					COALESCE(Payslips.NationalInsuranceCircumstance, Employees.NationalInsuranceCircumstance) NationalInsuranceCircumstance,
					COALESCE(Payslips.NationalInsuranceTable, Employees.NationalInsuranceTable) NationalInsuranceTable,
					COALESCE(Payslips.IsDirector, CASE WHEN Employees.DirectorEndDate IS NULL THEN Employees.IsDirectorDuringYear ELSE 0 END) IsDirectorDuringYear,
					Employees.IsUsingAlternateDirectorNICalculation,
					Employees.IsExemptFromEmployerContribution,
					CASE
						WHEN (Payslips.Id IS NOT NULL AND Payslips.StudentLoanStopDate IS NOT NULL AND Payslips.StudentLoanStopDate < '{0}') OR (Payslips.Id IS NULL AND Employees.StudentLoanStopDate IS NOT NULL AND Employees.StudentLoanStopDate < '{0}') THEN 1
						ELSE COALESCE(Payslips.StudentLoanPlan, Employees.StudentLoanPlan)
					END StudentLoanPlan,
					CASE
						WHEN Payslips.Id IS NOT NULL THEN Payslips.StudentLoanStartDate
						ELSE Employees.StudentLoanStartDate
					END StudentLoanStartDate,
					CASE
						WHEN Payslips.Id IS NOT NULL THEN Payslips.StudentLoanStopDate
						ELSE Employees.StudentLoanStopDate
					END StudentLoanStopDate,
					COALESCE(Payslips.MinimumWageProfile, Employees.MinimumWageProfile) MinimumWageProfile,
					Employees.DefaultHoursWorkedInPeriod,
					COALESCE(Payslips.IsZeroPayTaxRefundWithheld, (SELECT IsZeroPayTaxRefundWithheld FROM Employers)) IsZeroPayTaxRefundWithheld,
					COALESCE(Payslips.IsUsingAlternateSickPayScheme, (SELECT IsUsingAlternateSickPayScheme FROM Employers)) IsUsingAlternateSickPayScheme,
					COALESCE(Periods.PeriodTypeId, Employees.PeriodTypeId) PeriodTypeId,
					Employees.PaymentCalculationMethod,
					Employees.AnnualRate,
					Employees.PeriodRate,
					COALESCE(Payslips.DailyRate, Employees.DailyRate) DailyRate,
					COALESCE(Payslips.HourlyRate, Employees.HourlyRate) HourlyRate,
					COALESCE(Payslips.PaymentMethod, Employees.PaymentMethod) PaymentMethod,
					COALESCE(Payslips.PaymentBankName, Employees.PaymentBankName) PaymentBankName,
					COALESCE(Payslips.PaymentBankBranch, Employees.PaymentBankBranch) PaymentBankBranch,
					COALESCE(Payslips.PaymentBankSortCode, Employees.PaymentBankSortCode) PaymentBankSortCode,
					COALESCE(Payslips.PaymentBankAccountName, Employees.PaymentBankAccountName) PaymentBankAccountName,
					COALESCE(Payslips.PaymentBankAccountNumber, Employees.PaymentBankAccountNumber) PaymentBankAccountNumber,
					COALESCE(Payslips.PaymentBankReference, Employees.PaymentBankReference) PaymentBankReference,
					COALESCE(Payslips.PaymentBankBacsHash, Employees.PaymentBankBacsHash) PaymentBankBacsHash,
					COALESCE(Payslips.HoursWorkedStatus, Employees.HoursWorkedStatus) HoursWorkedStatus,
					COALESCE(Payslips.IsIrregularPaymentPattern, Employees.IsIrregularPaymentPattern) IsIrregularPaymentPattern,
					COALESCE(Payslips.IsNonIndividual, Employees.IsNonIndividual) IsNonIndividual,
					COALESCE(Payslips.IsFlexibleDrawdown, Employees.IsFlexibleDrawdown) IsFlexibleDrawdown,
					COALESCE(Payslips.IsFlexiblyAccessingPensionRights, Employees.IsFlexiblyAccessingPensionRights) IsFlexiblyAccessingPensionRights,
					COALESCE(Payslips.IsPensionDeathBenefit, Employees.IsPensionDeathBenefit) IsPensionDeathBenefit,
					COALESCE(Payslips.IsSeriousIllHealthLumpSum, Employees.IsSeriousIllHealthLumpSum) IsSeriousIllHealthLumpSum,
					COALESCE(Payslips.FlexibleDrawdownTaxablePayment, Employees.FlexibleDrawdownTaxablePayment) FlexibleDrawdownTaxablePayment,
					COALESCE(Payslips.FlexibleDrawdownNonTaxablePayment, Employees.FlexibleDrawdownNonTaxablePayment) FlexibleDrawdownNonTaxablePayment,
					COALESCE(Payslips.IsTrivialCommutationPayment, Employees.IsTrivialCommutationPayment) IsTrivialCommutationPayment,
					COALESCE(Payslips.TrivialCommutationPaymentA, Employees.TrivialCommutationPaymentA) TrivialCommutationPaymentA,
					COALESCE(Payslips.TrivialCommutationPaymentB, Employees.TrivialCommutationPaymentB) TrivialCommutationPaymentB,
					COALESCE(Payslips.TrivialCommutationPaymentC, Employees.TrivialCommutationPaymentC) TrivialCommutationPaymentC,
					COALESCE(Employees.LastUsedFpsPayrollId, Employees.FpsPayrollId) FpsPayrollId,
					Employees.LastUsedFpsPayrollId,
					COALESCE(Payslips.FpsPaymentFrequency, Employees.FpsPaymentFrequency) FpsPaymentFrequency,
					Employees.JobTitle,
					Employees.StartingSalary,
					Employees.EmploymentArrangements,
					Employees.NextReviewDate,
					Employees.DocumentPassword,
					Employees.MedicalInformation,
					Employees.Notes,
					Employees.CloudIsSelfServiceEnabled,
					Employees.CloudIsConfidential,
					Employees.IsAeNejLetterSent,
					Employees.CloudAeNejLetterAvailabilityDate,
					Employees.Attributes,
					CASE Payslips.AeStatus WHEN 5 THEN 1 WHEN 16 THEN 1 ELSE Payslips.AeStatus END AeStatus,
					Payslips.AeWorkerCategory,
					Payslips.AeEnrolmentId,
					Payslips.Id PayslipId,
					Periods.EndDate PeriodEndDate
				FROM Employees
					LEFT OUTER JOIN Payslips ON Employees.Id = Payslips.EmployeeId AND IsScheduled = 0
					LEFT OUTER JOIN Periods ON Payslips.PeriodId = Periods.Id
				WHERE 
					Employees.IsDeceased = 0
					AND (Employees.LeaveDate IS NULL OR Employees.LeaveDate >= '{0}')
					AND (Employees.HasClosedPayslips = 0 OR Payslips.Id IN (SELECT Payslips.Id FROM Payslips INNER JOIN Periods ON Payslips.PeriodId = Periods.Id WHERE Payslips.EmployeeId = Employees.Id AND IsScheduled = 0 ORDER BY Periods.EndDate DESC LIMIT 1))
				", Constants.StartOfPayrollCalendar.ToString("yyyy-MM-dd"));

			Int64 rowEmployeeId;

			// The reader is disposed by the using block before any follow-up query runs on the
			// same connection.
			using(SQLiteDataReader dr = command.ExecuteReader())
				while(dr.Read())
				{
					rowEmployeeId = (Int64)dr["Id"];

					// Only the first row returned for an employee Id is used. The query has no
					// ORDER BY, so when HasClosedPayslips is 0 and several payslips join, which
					// payslip supplies the row depends on SQLite's row order.
					if(!employeeIds.Contains(rowEmployeeId))
					{
						employeeIds.Add(rowEmployeeId);

						Employee employee = new Employee();

						// Each call passes a result column name and the target employee to
						// GetDataReaderFieldValue. The names must match the aliases in the SELECT,
						// for example TaxCode is the COALESCE result, not the raw Employees
						// column.
						GetDataReaderFieldValue(dr, "Id", employee);
						GetDataReaderFieldValue(dr, "Guid", employee);
						GetDataReaderFieldValue(dr, "Title", employee);
						GetDataReaderFieldValue(dr, "EncryptedName", employee);
						GetDataReaderFieldValue(dr, "EncryptedMiddleName", employee);
						GetDataReaderFieldValue(dr, "EncryptedSurname", employee);
						GetDataReaderFieldValue(dr, "AddressLine1", employee);
						GetDataReaderFieldValue(dr, "AddressLine2", employee);
						GetDataReaderFieldValue(dr, "AddressLine3", employee);
						GetDataReaderFieldValue(dr, "AddressLine4", employee);
						GetDataReaderFieldValue(dr, "PostCode", employee);
						GetDataReaderFieldValue(dr, "Country", employee);
						GetDataReaderFieldValue(dr, "Gender", employee);
						GetDataReaderFieldValue(dr, "DateOfBirth", employee);
						GetDataReaderFieldValue(dr, "MaritalStatus", employee);
						GetDataReaderFieldValue(dr, "Image", employee);
						GetDataReaderFieldValue(dr, "EncryptedWorksNumber", employee);
						GetDataReaderFieldValue(dr, "Nationality", employee);
						GetDataReaderFieldValue(dr, "EncryptedPassportNumber", employee);
						GetDataReaderFieldValue(dr, "ForeignCountry", employee);
						GetDataReaderFieldValue(dr, "StartDate", employee);
						GetDataReaderFieldValue(dr, "LeaveDate", employee);
						GetDataReaderFieldValue(dr, "IsTupe", employee);
						GetDataReaderFieldValue(dr, "TupeStartDate", employee);
						GetDataReaderFieldValue(dr, "IsMondayWorked", employee);
						GetDataReaderFieldValue(dr, "IsTuesdayWorked", employee);
						GetDataReaderFieldValue(dr, "IsWednesdayWorked", employee);
						GetDataReaderFieldValue(dr, "IsThursdayWorked", employee);
						GetDataReaderFieldValue(dr, "IsFridayWorked", employee);
						GetDataReaderFieldValue(dr, "IsSaturdayWorked", employee);
						GetDataReaderFieldValue(dr, "IsSundayWorked", employee);
						GetDataReaderFieldValue(dr, "AnnualLeaveEntitlementCalculationMethod", employee);
						GetDataReaderFieldValue(dr, "LeaveYearStartDay", employee);
						GetDataReaderFieldValue(dr, "AnnualLeaveWeeksAllowance", employee);
						GetDataReaderFieldValue(dr, "NumberOfAnnualLeaveDaysFromPreviousYear", employee);
						GetDataReaderFieldValue(dr, "NumberOfAnnualLeaveHoursFromPreviousYear", employee);
						GetDataReaderFieldValue(dr, "AnnualLeaveWeeksAllowance", employee);
						GetDataReaderFieldValue(dr, "NumberOfAnnualLeaveDaysInYear", employee);
						GetDataReaderFieldValue(dr, "NumberOfHoursInDay", employee);
						GetDataReaderFieldValue(dr, "IsAnnualLeaveCarriedOver", employee);
						GetDataReaderFieldValue(dr, "TaxCode", employee);
						GetDataReaderFieldValue(dr, "IsPeriodOneBasis", employee);
						GetDataReaderFieldValue(dr, "EncryptedNationalInsuranceNumber", employee);
						GetDataReaderFieldValue(dr, "NationalInsuranceTable", employee);
						GetDataReaderFieldValue(dr, "IsDirectorDuringYear", employee);
						GetDataReaderFieldValue(dr, "IsUsingAlternateDirectorNICalculation", employee);
						GetDataReaderFieldValue(dr, "IsExemptFromEmployerContribution", employee);
						GetDataReaderFieldValue(dr, "StudentLoanPlan", employee);
						GetDataReaderFieldValue(dr, "StudentLoanStartDate", employee);
						GetDataReaderFieldValue(dr, "StudentLoanStopDate", employee);
						GetDataReaderFieldValue(dr, "MinimumWageProfile", employee);
						GetDataReaderFieldValue(dr, "DefaultHoursWorkedInPeriod", employee);
						GetDataReaderFieldValue(dr, "PeriodTypeId", employee);
						GetDataReaderFieldValue(dr, "PaymentCalculationMethod", employee);
						GetDataReaderFieldValue(dr, "AnnualRate", employee);
						GetDataReaderFieldValue(dr, "PeriodRate", employee);
						GetDataReaderFieldValue(dr, "DailyRate", employee);
						GetDataReaderFieldValue(dr, "HourlyRate", employee);
						GetDataReaderFieldValue(dr, "PaymentMethod", employee);
						GetDataReaderFieldValue(dr, "PaymentBankName", employee);
						GetDataReaderFieldValue(dr, "PaymentBankBranch", employee);
						GetDataReaderFieldValue(dr, "PaymentBankSortCode", employee);
						GetDataReaderFieldValue(dr, "PaymentBankAccountName", employee);
						GetDataReaderFieldValue(dr, "PaymentBankAccountNumber", employee);
						GetDataReaderFieldValue(dr, "PaymentBankReference", employee);
						GetDataReaderFieldValue(dr, "PaymentBankBacsHash", employee);
						GetDataReaderFieldValue(dr, "HoursWorkedStatus", employee);
						GetDataReaderFieldValue(dr, "IsIrregularPaymentPattern", employee);
						GetDataReaderFieldValue(dr, "IsNonIndividual", employee);
						GetDataReaderFieldValue(dr, "IsFlexibleDrawdown", employee);
						GetDataReaderFieldValue(dr, "IsFlexiblyAccessingPensionRights", employee);
						GetDataReaderFieldValue(dr, "IsPensionDeathBenefit", employee);
						GetDataReaderFieldValue(dr, "IsSeriousIllHealthLumpSum", employee);
						GetDataReaderFieldValue(dr, "FlexibleDrawdownTaxablePayment", employee);
						GetDataReaderFieldValue(dr, "FlexibleDrawdownNonTaxablePayment", employee);
						GetDataReaderFieldValue(dr, "IsTrivialCommutationPayment", employee);
						GetDataReaderFieldValue(dr, "TrivialCommutationPaymentA", employee);
						GetDataReaderFieldValue(dr, "TrivialCommutationPaymentB", employee);
						GetDataReaderFieldValue(dr, "TrivialCommutationPaymentC", employee);
						// FpsPayrollId here is the aliased column, which prefers
						// LastUsedFpsPayrollId and falls back to the employee's FpsPayrollId.
						GetDataReaderFieldValue(dr, "FpsPayrollId", employee);
						GetDataReaderFieldValue(dr, "LastUsedFpsPayrollId", employee);
						GetDataReaderFieldValue(dr, "FpsPaymentFrequency", employee);
						GetDataReaderFieldValue(dr, "JobTitle", employee);
						GetDataReaderFieldValue(dr, "StartingSalary", employee);
						GetDataReaderFieldValue(dr, "EmploymentArrangements", employee);
						GetDataReaderFieldValue(dr, "NextReviewDate", employee);
						GetDataReaderFieldValue(dr, "DocumentPassword", employee);
						GetDataReaderFieldValue(dr, "MedicalInformation", employee);
						GetDataReaderFieldValue(dr, "Notes", employee);
						GetDataReaderFieldValue(dr, "CloudIsSelfServiceEnabled", employee);
						GetDataReaderFieldValue(dr, "CloudIsConfidential", employee);
						GetDataReaderFieldValue(dr, "IsAeNejLetterSent", employee);
						GetDataReaderFieldValue(dr, "CloudAeNejLetterAvailabilityDate", employee);
						GetDataReaderFieldValue(dr, "Attributes", employee);

						// The employee is added before its payslip record is built, so later
						// passes can find it by Id in the employees list.
						employees.Add(employee);

						// LEFT OUTER JOIN gives DBNull in PayslipId when the employee has no
						// qualifying payslip. In that case no PayslipRecord is made, and the
						// department pass uses the employee-level association table.
						if(dr["PayslipId"] != null && dr["PayslipId"] is DBNull == false)
						{
							// PeriodEndDate is cast directly. This relies on the joined Periods
							// row being present whenever PayslipId is set.
							PayslipRecord record = new PayslipRecord((Int64)dr["PayslipId"], (DateTime)dr["PeriodEndDate"]);

							// Both flags come back as Int64 from the COALESCE columns, and only
							// the value 1 counts as true. For example, 0 or 2 both give false.
							record.IsZeroPayTaxRefundWithheld = (Int64)dr["IsZeroPayTaxRefundWithheld"] == 1;
							record.IsUsingAlternateSickPayScheme = (Int64)dr["IsUsingAlternateSickPayScheme"] == 1;
							// The three auto-enrolment fields stay null when the payslip column is
							// DBNull. Otherwise the Int64 is cast to the enum or nullable Id.
							record.AeStatus = dr["AeStatus"] is DBNull == false ? (AeStatus)(Int64)dr["AeStatus"] : (AeStatus?)null;
							record.AeWorkerCategory = dr["AeWorkerCategory"] is DBNull == false ? (AeWorkerCategory)(Int64)dr["AeWorkerCategory"] : (AeWorkerCategory?)null;
							record.AeEnrolmentId = dr["AeEnrolmentId"] is DBNull == false ? (Int64?)dr["AeEnrolmentId"] : (Int64?)null;
							// The key is the employee Id, not the payslip Id. The department and
							// PeriodPayments passes use it to find both the employee and its
							// payslip.
							payslipRecords[(Int64)dr["Id"]] = record;
						}
					}
				}

			// Second pass. For each imported employee, department links are read from the payslip
			// if one was recorded, otherwise from the employee.
			foreach(Int64 employeeId in employeeIds)
			{
				// The employee is looked up by Id in the whole employees list, which may also hold
				// entries the caller added before this call.
				Employee employee = employees.FirstOrDefault(e => e.Id == employeeId);

				if(employee != null)
				{
					// ContainsKey checks the whole dictionary, so an entry supplied by the caller
					// for this Id also switches the lookup to payslip associations.
					Boolean isPayslip = payslipRecords.ContainsKey(employeeId);

					// A new command is created per employee. The last one created stays in the
					// command variable and is reused by the PeriodPayments pass.
					command = connection.CreateCommand();
					// The Id values are Int64 concatenated into the SQL text. For example,
					// employee 42 with payslip 900 queries PayslipDepartmentAssociations WHERE
					// PayslipId = 900.
					command.CommandText = isPayslip == false ? "SELECT * FROM EmployeeDepartmentAssociations WHERE EmployeeId = " + employeeId : "SELECT * FROM PayslipDepartmentAssociations WHERE PayslipId = " + payslipRecords[employeeId].Id;

					using(SQLiteDataReader dr = command.ExecuteReader())
						while(dr.Read())
						{
							// Association rows are matched to the caller's Department objects by
							// ImportedId. A row whose DepartmentId has no match is skipped without
							// error.
							Department department = departments.FirstOrDefault(e => e.ImportedId == (Int64)dr["DepartmentId"]);

							if(department != null)
							{
								EmployeeDepartmentAssociation employeeDepartmentAssociation = new EmployeeDepartmentAssociation();

								// Weighting and IsPrimary are copied by name from the association
								// row. Each matching row adds one more association to the
								// employee.
								GetDataReaderFieldValue(dr, "Weighting", employeeDepartmentAssociation, "Weighting");
								GetDataReaderFieldValue(dr, "IsPrimary", employeeDepartmentAssociation, "IsPrimary");

								employeeDepartmentAssociation.Department = department;

								employee.DepartmentAssociations.Add(employeeDepartmentAssociation);
							}
						}
				}
			}

			// Third pass. Each stored payslip's PeriodPayments rows replace the employee's
			// PeriodRate and recompute AnnualRate.
			if(payslipRecords.Any())
				foreach(KeyValuePair<Int64, PayslipRecord> pair in payslipRecords)
				{
					// The employee Id is written into the SELECT list as a literal, so column 0 of
					// every row carries the employee Id and column 1 the Amount. For example, key
					// 42 and payslip 900 give SELECT 42, Amount FROM PeriodPayments WHERE
					// PayslipId = 900.
					command.CommandText = string.Format("SELECT {0}, Amount FROM PeriodPayments WHERE PayslipId = {1};", pair.Key, pair.Value.Id);

					using(SQLiteDataReader dr = command.ExecuteReader())
						while(dr.Read())
						{
							// The literal Id is read back with GetInt32, so the match works only
							// for employee Ids that fit in 32 bits.
							Employee employee = employees.FirstOrDefault(e => e.Id == dr.GetInt32(0));

							if(employee != null)
							{
								// Each row overwrites PeriodRate, so when a payslip has several
								// PeriodPayments rows, the last one read decides the rate.
								employee.PeriodRate = dr.GetDecimal(1);

								// AnnualRate is derived from PeriodTypeId: 1, 2, 3, 5 and 7
								// multiply PeriodRate by 52, 26, 13, 12 and 4 and pass the result
								// through RoundToNearestPenny. Type 20 copies PeriodRate
								// unchanged, and any other type gives 0. For example, a PeriodRate
								// of 1,000.00 with PeriodTypeId 3 gives 13,000.00, and with
								// PeriodTypeId 9 gives 0.
								if(employee.PeriodTypeId == 1)
									employee.AnnualRate = (employee.PeriodRate.Value * 52).RoundToNearestPenny();
								else if(employee.PeriodTypeId == 2)
									employee.AnnualRate = (employee.PeriodRate.Value * 26).RoundToNearestPenny();
								else if(employee.PeriodTypeId == 3)
									employee.AnnualRate = (employee.PeriodRate.Value * 13).RoundToNearestPenny();
								else if(employee.PeriodTypeId == 5)
									employee.AnnualRate = (employee.PeriodRate.Value * 12).RoundToNearestPenny();
								else if(employee.PeriodTypeId == 7)
									employee.AnnualRate = (employee.PeriodRate.Value * 4).RoundToNearestPenny();
								else if(employee.PeriodTypeId == 20)
									employee.AnnualRate = employee.PeriodRate.Value;
								else
									employee.AnnualRate = 0;
							}
						}
				}
		}
	}
}
