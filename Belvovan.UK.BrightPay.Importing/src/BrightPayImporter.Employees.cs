/*
 * Loads employees from a payroll SQLite database into Employee objects, preferring values from
 * each employee's latest unscheduled payslip and falling back to the employee row when a payslip
 * value is missing or there is no payslip. ImportEmployees runs one large query and turns each row
 * into an Employee appended to the caller's list. For rows that joined a payslip, it also builds a
 * PayslipRecord, stored in payslipRecords under the employee id. A second pass over the ids read
 * attaches department associations and the matching hourly and daily rates. A last pass reads
 * PeriodPayments for every payslip record and replaces the period and annual rates. The passes
 * must run in this order, because each later pass looks up employees and payslip records that the
 * first pass created.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Importing;
using Constants = Belvovan.UK.Workings.Constants;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Importing
{
	/// <summary>
	/// This class is responsible for importing BrightPay data.
	/// </summary>
	public partial class BrightPayImporter : IImporter
	{
		#region Imports

		/// <summary>
		/// Appends to employees and adds or overwrites payslipRecords entries keyed by employee id.
		/// The departments, hourlyRates and dailyRates lists are only searched for matches; none of
		/// them is changed. Every query runs on the given connection, which must already be open.
		/// </summary>
		private static void ImportEmployees(SQLiteConnection connection, List<Employee> employees, Dictionary<long, PayslipRecord> payslipRecords, List<Department> departments, List<HourlyRate> hourlyRates, List<DailyRate> dailyRates)
		{
			// Records each employee id as it is read. It serves both to skip repeated rows and to
			// set the order of the second pass below.
			var employeeIds = new List<long>();

			// In the query below, each COALESCE(Payslips.X, Employees.X) column takes the payslip
			// value when it is not null and the employee value otherwise. Student and postgraduate
			// loan plans are forced to 1 when the stop date in use falls before the start of the
			// payroll calendar, and an AeStatus of 17 is returned as 1. The date limits are
			// inserted as yyyy-MM-dd text, so they compare with the stored dates as strings. For
			// additional carry-over days, 3 days carried over plus a 2-day adjustment gives 5,
			// unless year 2 carry-over days were set explicitly, in which case it is 0.
			var command = connection.CreateCommand();

			// Employees who are deceased or left before the start of the payroll calendar are
			// skipped. Only the unscheduled payslip with the latest period end date is joined.
			// When HasClosedPayslips is not set, an employee with no unscheduled payslip is also
			// kept. When LeaveYearStartDay is above 1, the leave
			// settings come from the year 2 columns. The Import_ columns always keep the year 1
			// values so carry-over can be worked out later.
			command.CommandText = $@"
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

					Employees.LeaveYearStartDay,

					-- snapshot previous AL year 1 details for carry-over calculation
					Employees.AnnualLeaveEntitlementCalculationMethod [Import_AnnualLeaveEntitlementCalculationMethod],
					Employees.AnnualLeaveWeeksAllowance [Import_AnnualLeaveWeeksAllowance],
					Employees.NumberOfAnnualLeaveDaysInYear [Import_NumberOfAnnualLeaveDaysInYear],
					Employees.NumberOfHoursInDay [Import_NumberOfHoursInDay],

					-- if AL year is aligned, import year 1 details, otherwise year 2
					CASE WHEN Employees.LeaveYearStartDay > 1 THEN Employees.AnnualLeaveEntitlementCalculationMethod_Year2 ELSE Employees.AnnualLeaveEntitlementCalculationMethod END [AnnualLeaveEntitlementCalculationMethod],
					CASE WHEN Employees.LeaveYearStartDay > 1 THEN Employees.AnnualLeaveWeeksAllowance_Year2 ELSE Employees.AnnualLeaveWeeksAllowance END [AnnualLeaveWeeksAllowance],
					CASE WHEN Employees.LeaveYearStartDay > 1 THEN Employees.NumberOfAnnualLeaveDaysInYear_Year2 ELSE Employees.NumberOfAnnualLeaveDaysInYear END [NumberOfAnnualLeaveDaysInYear],
					CASE WHEN Employees.LeaveYearStartDay > 1 THEN Employees.NumberOfHoursInDay_Year2 ELSE Employees.NumberOfHoursInDay END [NumberOfHoursInDay],
					CASE WHEN Employees.LeaveYearStartDay > 1 THEN Employees.IsAnnualLeaveCarriedOver_Year2 ELSE Employees.IsAnnualLeaveCarriedOver END [IsAnnualLeaveCarriedOver],
					CASE WHEN Employees.LeaveYearStartDay > 1 THEN Employees.IsAnnualLeaveAdjusted_Year2 ELSE 0 END [IsAnnualLeaveAdjusted],
					CASE WHEN Employees.LeaveYearStartDay > 1 THEN Employees.NumberOfAnnualLeaveDaysAdjustment_Year2 ELSE 0 END [NumberOfAnnualLeaveDaysAdjustment],
					CASE WHEN Employees.LeaveYearStartDay > 1 THEN Employees.NumberOfAnnualLeaveHoursAdjustment_Year2 ELSE 0 END [NumberOfAnnualLeaveHoursAdjustment],

					-- if the year 2 carry-over was explicitly defined, import it
					CASE WHEN Employees.LeaveYearStartDay > 1 AND Employees.NumberOfAnnualLeaveDaysFromPreviousYear_Year2 IS NOT NULL THEN Employees.NumberOfAnnualLeaveDaysFromPreviousYear_Year2 ELSE 0 END [NumberOfAnnualLeaveDaysFromPreviousYear],
					CASE WHEN Employees.LeaveYearStartDay > 1 AND Employees.NumberOfAnnualLeaveHoursFromPreviousYear_Year2 IS NOT NULL THEN Employees.NumberOfAnnualLeaveHoursFromPreviousYear_Year2 ELSE 0 END [NumberOfAnnualLeaveHoursFromPreviousYear],
					
					-- if AL year is aligned, or if the year 2 carry-over was not explicitly defined, set adjustments and allow carry-over to be calculated
					CASE 
						WHEN LeaveYearStartDay > 1 AND Employees.NumberOfAnnualLeaveDaysFromPreviousYear_Year2 IS NOT NULL THEN 0
						ELSE (CASE WHEN IsAnnualLeaveCarriedOver = 1 THEN Employees.NumberOfAnnualLeaveDaysFromPreviousYear ELSE 0 END) + (CASE WHEN IsAnnualLeaveAdjusted THEN Employees.NumberOfAnnualLeaveDaysAdjustment ELSE 0 END)
					END [Import_AdditionalAnnualLeaveCarryOverDays],
					CASE 
						WHEN LeaveYearStartDay > 1 AND Employees.NumberOfAnnualLeaveHoursFromPreviousYear_Year2 IS NOT NULL THEN 0
						ELSE (CASE WHEN IsAnnualLeaveCarriedOver = 1 THEN Employees.NumberOfAnnualLeaveHoursFromPreviousYear ELSE 0 END) + (CASE WHEN IsAnnualLeaveAdjusted THEN Employees.NumberOfAnnualLeaveHoursAdjustment ELSE 0 END)
					END [Import_AdditionalAnnualLeaveCarryOverHours],

					COALESCE(Payslips.TaxCode, Employees.TaxCode) TaxCode,
					0 IsPeriodOneBasis,
					Employees.EncryptedNationalInsuranceNumber,
					COALESCE(Payslips.NationalInsuranceAge, Employees.NationalInsuranceAge) NationalInsuranceAge,
					COALESCE(Payslips.NationalInsuranceCircumstance, Employees.NationalInsuranceCircumstance) NationalInsuranceCircumstance,
					COALESCE(Payslips.NationalInsuranceLocation, Employees.NationalInsuranceLocation) NationalInsuranceLocation,
					COALESCE(Payslips.NationalInsuranceTable, Employees.NationalInsuranceTable) NationalInsuranceTable,
					COALESCE(Payslips.IsDirector, CASE WHEN Employees.DirectorEndDate IS NULL THEN Employees.IsDirectorDuringYear ELSE 0 END) IsDirectorDuringYear,
					Employees.IsUsingAlternateDirectorNICalculation,
					Employees.IsOffPayrollWorker,
					Employees.IsExemptFromEmployerContribution,
					CASE
						WHEN (Payslips.Id IS NOT NULL AND Payslips.StudentLoanStopDate IS NOT NULL AND Payslips.StudentLoanStopDate < '{Constants.StartOfPayrollCalendar:yyyy-MM-dd}') OR (Payslips.Id IS NULL AND Employees.StudentLoanStopDate IS NOT NULL AND Employees.StudentLoanStopDate < '{Constants.StartOfPayrollCalendar:yyyy-MM-dd}') THEN 1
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
					CASE
						WHEN (Payslips.Id IS NOT NULL AND Payslips.PostgraduateLoanStopDate IS NOT NULL AND Payslips.PostgraduateLoanStopDate < '{Constants.StartOfPayrollCalendar:yyyy-MM-dd}') OR (Payslips.Id IS NULL AND Employees.PostgraduateLoanStopDate IS NOT NULL AND Employees.PostgraduateLoanStopDate < '{Constants.StartOfPayrollCalendar:yyyy-MM-dd}') THEN 1
						ELSE COALESCE(Payslips.PostgraduateLoanPlan, Employees.PostgraduateLoanPlan)
					END PostgraduateLoanPlan,
					CASE
						WHEN Payslips.Id IS NOT NULL THEN Payslips.PostgraduateLoanStartDate
						ELSE Employees.PostgraduateLoanStartDate
					END PostgraduateLoanStartDate,
					CASE
						WHEN Payslips.Id IS NOT NULL THEN Payslips.PostgraduateLoanStopDate
						ELSE Employees.PostgraduateLoanStopDate
					END PostgraduateLoanStopDate,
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
					COALESCE(Payslips.IsExcludedFromFpsIfZeroPay, Employees.IsExcludedFromFpsIfZeroPay) IsExcludedFromFpsIfZeroPay,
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
					CASE WHEN Payslips.AeStatus = 17 THEN 1 ELSE Payslips.AeStatus END AeStatus,
					Payslips.AeWorkerCategory,
					Payslips.AeEnrolmentId,
					Payslips.Id PayslipId,
					Periods.EndDate PeriodEndDate
				FROM Employees
					LEFT OUTER JOIN Payslips ON Employees.Id = Payslips.EmployeeId AND IsScheduled = 0
					LEFT OUTER JOIN Periods ON Payslips.PeriodId = Periods.Id
				WHERE 
					Employees.IsDeceased = 0
					AND (Employees.LeaveDate IS NULL OR Employees.LeaveDate >= '{Constants.StartOfPayrollCalendar:yyyy-MM-dd}')
					AND ((Employees.HasClosedPayslips = 0 AND Payslips.Id IS NULL) OR Payslips.Id IN (SELECT Payslips.Id FROM Payslips INNER JOIN Periods ON Payslips.PeriodId = Periods.Id WHERE Payslips.EmployeeId = Employees.Id AND IsScheduled = 0 ORDER BY Periods.EndDate DESC LIMIT 1))
				";

			// Rows are read one at a time. The reader is closed before any further command is run
			// on the connection.
			using (var dataReader = command.ExecuteReader())
			{
				while (dataReader.Read())
				{
					// SQLite integers come back as Int64, hence the cast to long.
					var employeeId = (long)dataReader["Id"];

					// Only the first row read for an employee is used, should the payslip join
					// ever return more than one.
					if (employeeIds.Contains(employeeId))
					{
						// A repeated id leaves the first Employee and its payslip record as they
						// are.
						continue;
					}
					else
					{
						employeeIds.Add(employeeId);
					}

					// Each GetDataReaderFieldValue call below names a result column exactly as it
					// is aliased in the query above. Renaming an alias in the SQL means changing
					// the matching name here as well.
					var employee = new Employee();

					// Id is read first. The later passes find this employee by it, and the payslip
					// record is keyed by the same value.
					GetDataReaderFieldValue(dataReader, "Id", employee);

					GetDataReaderFieldValue(dataReader, "Guid", employee);
					GetDataReaderFieldValue(dataReader, "Title", employee);
					GetDataReaderFieldValue(dataReader, "EncryptedName", employee);
					GetDataReaderFieldValue(dataReader, "EncryptedMiddleName", employee);
					GetDataReaderFieldValue(dataReader, "EncryptedSurname", employee);
					GetDataReaderFieldValue(dataReader, "AddressLine1", employee);
					GetDataReaderFieldValue(dataReader, "AddressLine2", employee);
					GetDataReaderFieldValue(dataReader, "AddressLine3", employee);
					GetDataReaderFieldValue(dataReader, "AddressLine4", employee);
					GetDataReaderFieldValue(dataReader, "PostCode", employee);
					GetDataReaderFieldValue(dataReader, "Country", employee);
					GetDataReaderFieldValue(dataReader, "Gender", employee);
					GetDataReaderFieldValue(dataReader, "DateOfBirth", employee);
					GetDataReaderFieldValue(dataReader, "MaritalStatus", employee);
					GetDataReaderFieldValue(dataReader, "Image", employee);
					GetDataReaderFieldValue(dataReader, "EncryptedWorksNumber", employee);
					GetDataReaderFieldValue(dataReader, "Nationality", employee);
					GetDataReaderFieldValue(dataReader, "EncryptedPassportNumber", employee);
					GetDataReaderFieldValue(dataReader, "ForeignCountry", employee);
					GetDataReaderFieldValue(dataReader, "StartDate", employee);
					GetDataReaderFieldValue(dataReader, "LeaveDate", employee);
					GetDataReaderFieldValue(dataReader, "IsTupe", employee);
					GetDataReaderFieldValue(dataReader, "TupeStartDate", employee);
					GetDataReaderFieldValue(dataReader, "IsMondayWorked", employee);
					GetDataReaderFieldValue(dataReader, "IsTuesdayWorked", employee);
					GetDataReaderFieldValue(dataReader, "IsWednesdayWorked", employee);
					GetDataReaderFieldValue(dataReader, "IsThursdayWorked", employee);
					GetDataReaderFieldValue(dataReader, "IsFridayWorked", employee);
					GetDataReaderFieldValue(dataReader, "IsSaturdayWorked", employee);
					GetDataReaderFieldValue(dataReader, "IsSundayWorked", employee);

					// The query has already chosen between the year 1 and year 2 leave columns
					// according to LeaveYearStartDay. These calls only copy the chosen values,
					// together with the Import_ snapshot columns.
					GetDataReaderFieldValue(dataReader, "LeaveYearStartDay", employee);
					GetDataReaderFieldValue(dataReader, "Import_AnnualLeaveEntitlementCalculationMethod", employee);
					GetDataReaderFieldValue(dataReader, "Import_AnnualLeaveWeeksAllowance", employee);
					GetDataReaderFieldValue(dataReader, "Import_NumberOfAnnualLeaveDaysInYear", employee);
					GetDataReaderFieldValue(dataReader, "Import_NumberOfHoursInDay", employee);
					GetDataReaderFieldValue(dataReader, "AnnualLeaveEntitlementCalculationMethod", employee);
					GetDataReaderFieldValue(dataReader, "AnnualLeaveWeeksAllowance", employee);
					GetDataReaderFieldValue(dataReader, "NumberOfAnnualLeaveDaysInYear", employee);
					GetDataReaderFieldValue(dataReader, "NumberOfHoursInDay", employee);
					GetDataReaderFieldValue(dataReader, "IsAnnualLeaveCarriedOver", employee);
					GetDataReaderFieldValue(dataReader, "IsAnnualLeaveAdjusted", employee);
					GetDataReaderFieldValue(dataReader, "NumberOfAnnualLeaveDaysAdjustment", employee);
					GetDataReaderFieldValue(dataReader, "NumberOfAnnualLeaveHoursAdjustment", employee);
					GetDataReaderFieldValue(dataReader, "NumberOfAnnualLeaveDaysFromPreviousYear", employee);
					GetDataReaderFieldValue(dataReader, "NumberOfAnnualLeaveHoursFromPreviousYear", employee);
					// These two carry-over totals are computed in the query. They are 0 whenever
					// year 2 carry-over was set explicitly for that unit.
					GetDataReaderFieldValue(dataReader, "Import_AdditionalAnnualLeaveCarryOverDays", employee);
					GetDataReaderFieldValue(dataReader, "Import_AdditionalAnnualLeaveCarryOverHours", employee);

					GetDataReaderFieldValue(dataReader, "TaxCode", employee);
					// The query always returns 0 for IsPeriodOneBasis.
					GetDataReaderFieldValue(dataReader, "IsPeriodOneBasis", employee);
					GetDataReaderFieldValue(dataReader, "EncryptedNationalInsuranceNumber", employee);
					GetDataReaderFieldValue(dataReader, "NationalInsuranceAge", employee);
					GetDataReaderFieldValue(dataReader, "NationalInsuranceCircumstance", employee);
					GetDataReaderFieldValue(dataReader, "NationalInsuranceLocation", employee);
					GetDataReaderFieldValue(dataReader, "NationalInsuranceTable", employee);
					// With a payslip, this is the payslip's IsDirector value. Without one, it is
					// the employee's IsDirectorDuringYear, or 0 when DirectorEndDate is set.
					GetDataReaderFieldValue(dataReader, "IsDirectorDuringYear", employee);
					GetDataReaderFieldValue(dataReader, "IsUsingAlternateDirectorNICalculation", employee);
					GetDataReaderFieldValue(dataReader, "IsOffPayrollWorker", employee);
					GetDataReaderFieldValue(dataReader, "IsExemptFromEmployerContribution", employee);
					GetDataReaderFieldValue(dataReader, "StudentLoanPlan", employee);
					GetDataReaderFieldValue(dataReader, "StudentLoanStartDate", employee);
					GetDataReaderFieldValue(dataReader, "StudentLoanStopDate", employee);
					GetDataReaderFieldValue(dataReader, "PostgraduateLoanPlan", employee);
					GetDataReaderFieldValue(dataReader, "PostgraduateLoanStartDate", employee);
					GetDataReaderFieldValue(dataReader, "PostgraduateLoanStopDate", employee);
					GetDataReaderFieldValue(dataReader, "MinimumWageProfile", employee);
					GetDataReaderFieldValue(dataReader, "DefaultHoursWorkedInPeriod", employee);

					// PeriodTypeId comes from the joined payslip's period when there is one. It
					// later selects the multiplier used to derive AnnualRate from a period
					// payment.
					GetDataReaderFieldValue(dataReader, "PeriodTypeId", employee);
					GetDataReaderFieldValue(dataReader, "PaymentCalculationMethod", employee);
					// AnnualRate and PeriodRate read here are replaced later for any employee
					// whose payslip has rows in PeriodPayments.
					GetDataReaderFieldValue(dataReader, "AnnualRate", employee);
					GetDataReaderFieldValue(dataReader, "PeriodRate", employee);
					GetDataReaderFieldValue(dataReader, "DailyRate", employee);
					GetDataReaderFieldValue(dataReader, "HourlyRate", employee);
					GetDataReaderFieldValue(dataReader, "PaymentMethod", employee);
					GetDataReaderFieldValue(dataReader, "PaymentBankName", employee);
					GetDataReaderFieldValue(dataReader, "PaymentBankBranch", employee);
					GetDataReaderFieldValue(dataReader, "PaymentBankSortCode", employee);
					GetDataReaderFieldValue(dataReader, "PaymentBankAccountName", employee);
					GetDataReaderFieldValue(dataReader, "PaymentBankAccountNumber", employee);
					GetDataReaderFieldValue(dataReader, "PaymentBankReference", employee);
					GetDataReaderFieldValue(dataReader, "PaymentBankBacsHash", employee);
					GetDataReaderFieldValue(dataReader, "IsExcludedFromFpsIfZeroPay", employee);
					GetDataReaderFieldValue(dataReader, "HoursWorkedStatus", employee);
					GetDataReaderFieldValue(dataReader, "IsIrregularPaymentPattern", employee);
					GetDataReaderFieldValue(dataReader, "IsNonIndividual", employee);
					GetDataReaderFieldValue(dataReader, "IsFlexibleDrawdown", employee);
					GetDataReaderFieldValue(dataReader, "IsFlexiblyAccessingPensionRights", employee);
					GetDataReaderFieldValue(dataReader, "IsPensionDeathBenefit", employee);
					GetDataReaderFieldValue(dataReader, "IsSeriousIllHealthLumpSum", employee);
					GetDataReaderFieldValue(dataReader, "FlexibleDrawdownTaxablePayment", employee);
					GetDataReaderFieldValue(dataReader, "FlexibleDrawdownNonTaxablePayment", employee);
					GetDataReaderFieldValue(dataReader, "IsTrivialCommutationPayment", employee);
					GetDataReaderFieldValue(dataReader, "TrivialCommutationPaymentA", employee);
					GetDataReaderFieldValue(dataReader, "TrivialCommutationPaymentB", employee);
					GetDataReaderFieldValue(dataReader, "TrivialCommutationPaymentC", employee);
					// FpsPayrollId holds LastUsedFpsPayrollId when that is set, and the employee's
					// own FpsPayrollId otherwise.
					GetDataReaderFieldValue(dataReader, "FpsPayrollId", employee);
					GetDataReaderFieldValue(dataReader, "LastUsedFpsPayrollId", employee);
					GetDataReaderFieldValue(dataReader, "FpsPaymentFrequency", employee);
					GetDataReaderFieldValue(dataReader, "JobTitle", employee);
					GetDataReaderFieldValue(dataReader, "StartingSalary", employee);
					GetDataReaderFieldValue(dataReader, "EmploymentArrangements", employee);
					GetDataReaderFieldValue(dataReader, "NextReviewDate", employee);
					GetDataReaderFieldValue(dataReader, "DocumentPassword", employee);
					GetDataReaderFieldValue(dataReader, "MedicalInformation", employee);
					GetDataReaderFieldValue(dataReader, "Notes", employee);
					GetDataReaderFieldValue(dataReader, "CloudIsSelfServiceEnabled", employee);
					GetDataReaderFieldValue(dataReader, "CloudIsConfidential", employee);
					GetDataReaderFieldValue(dataReader, "IsAeNejLetterSent", employee);
					GetDataReaderFieldValue(dataReader, "CloudAeNejLetterAvailabilityDate", employee);
					GetDataReaderFieldValue(dataReader, "Attributes", employee);

					// The employee is added whether or not a payslip was joined. Only the payslip
					// record below depends on a payslip.
					employees.Add(employee);

					// PayslipId is null when the left join found no unscheduled payslip, which the
					// filter allows only when HasClosedPayslips is 0.
					if (dataReader["PayslipId"] != null && dataReader["PayslipId"] != DBNull.Value)
					{
						// The filter admits a payslip only through a subquery that inner-joins
						// Periods, so PeriodEndDate is present whenever PayslipId is. The two
						// Employers fallbacks are read as longs and count as true only when they
						// equal 1.
						var payslipRecord = new PayslipRecord((long)dataReader["PayslipId"], (DateTime)dataReader["PeriodEndDate"])
						{
							IsZeroPayTaxRefundWithheld = (long)dataReader["IsZeroPayTaxRefundWithheld"] == 1,
							IsUsingAlternateSickPayScheme = (long)dataReader["IsUsingAlternateSickPayScheme"] == 1,
							AeStatus = dataReader["AeStatus"] is DBNull ? (AeStatus?)null : (AeStatus)(long)dataReader["AeStatus"],
							AeWorkerCategory = dataReader["AeWorkerCategory"] is DBNull ? (AeWorkerCategory?)null : (AeWorkerCategory)System.Convert.ToInt64(dataReader["AeWorkerCategory"]),
							AeEnrolmentId = dataReader["AeEnrolmentId"] is DBNull ? null : (long?)dataReader["AeEnrolmentId"],
						};

						// The record is keyed by the employee id, not the payslip id. The second
						// pass checks this key, and the last pass reads the payslip id back
						// through Value.Id.
						payslipRecords[(long)dataReader["Id"]] = payslipRecord;
					}
				}

				dataReader.Close();
			}

			// Runs after the first reader has closed, in the order the employees were read.
			foreach (var employeeId in employeeIds)
			{
				// Finds the employee by Id with FirstOrDefault. If the caller's list already held
				// an employee with the same Id, that earlier one is the one matched.
				var employee = employees.FirstOrDefault(e => e.Id == employeeId);

				if (employee != null)
				{
					// A payslip record exists only when the first pass joined a payslip for this
					// employee.
					var isPayslip = payslipRecords.ContainsKey(employeeId);

					command = connection.CreateCommand();

					// An employee with a payslip takes department links from that payslip. An
					// employee without one takes the default links stored against the employee.
					// The id is a long, so it is concatenated into the SQL as a plain number.
					command.CommandText = isPayslip
						? "SELECT * FROM PayslipDepartmentAssociations WHERE PayslipId = " + payslipRecords[employeeId].Id
						: "SELECT * FROM EmployeeDepartmentAssociations WHERE EmployeeId = " + employeeId;

					using (var dr = command.ExecuteReader())
					{
						while (dr.Read())
						{
							// Departments are matched by ImportedId. A link whose DepartmentId has
							// no match in the list is dropped without error.
							var department = departments.FirstOrDefault(e => e.ImportedId == (long)dr["DepartmentId"]);

							if (department != null)
							{
								var association = new EmployeeDepartmentAssociation();

								// Here the property name is passed explicitly alongside the column
								// name.
								GetDataReaderFieldValue(dr, "Weighting", association, "Weighting");
								GetDataReaderFieldValue(dr, "IsPrimary", association, "IsPrimary");

								// The association points at the existing Department object from
								// the list rather than a new one.
								association.Department = department;
								employee.DepartmentAssociations.Add(association);
							}
						}

						dr.Close();
					}

					// import employee pay rates
					foreach (var rate in hourlyRates.Where(e => e.EmployeeId != null && e.EmployeeId == employeeId))
					{
						employee.HourlyRates.Add(rate);
					}

					foreach (var rate in dailyRates.Where(e => e.EmployeeId != null && e.EmployeeId == employeeId))
					{
						employee.DailyRates.Add(rate);
					}
				}
			}

			// import period payment amounts
			if (payslipRecords.Any())
			{
				// Covers every entry in payslipRecords, including any that were in the dictionary
				// before this method was called. This pass reuses the command object created last
				// and only replaces its text.
				foreach (var kvp in payslipRecords)
				{
					// The employee id is selected as a literal first column, so each payment row
					// carries the employee id back without a join.
					command.CommandText = $"SELECT {kvp.Key}, Amount FROM PeriodPayments WHERE PayslipId = {kvp.Value.Id};";

					using (var dr = command.ExecuteReader())
					{
						while (dr.Read())
						{
							// The literal id from the first column is read with GetInt32 and then
							// matched against employee ids.
							var employee = employees.FirstOrDefault(e => e.Id == dr.GetInt32(0));

							if (employee != null)
							{
								// Each row overwrites PeriodRate, and AnnualRate is recalculated
								// from it. When a payslip has several payments, the values from
								// the last row read are kept.
								employee.PeriodRate = dr.GetDecimal(1);

								// For example, a weekly 250.00 gives 13000.00, and a monthly
								// 2083.33 gives 24999.96. A twelve-month period keeps the period
								// rate unchanged, and any other period type sets AnnualRate to 0.
								switch (employee.PeriodTypeId)
								{
									// PeriodRate was assigned just above, so reading Value here
									// never meets a null.
									case PeriodTypeId.Week: employee.AnnualRate = (employee.PeriodRate.Value * 52).RoundToNearestPenny(); break;
									case PeriodTypeId.Fortnight: employee.AnnualRate = (employee.PeriodRate.Value * 26).RoundToNearestPenny(); break;
									case PeriodTypeId.FourWeek: employee.AnnualRate = (employee.PeriodRate.Value * 13).RoundToNearestPenny(); break;
									case PeriodTypeId.Month: employee.AnnualRate = (employee.PeriodRate.Value * 12).RoundToNearestPenny(); break;
									case PeriodTypeId.Quarter: employee.AnnualRate = (employee.PeriodRate.Value * 4).RoundToNearestPenny(); break;
									case PeriodTypeId.TwelveMonth: employee.AnnualRate = employee.PeriodRate; break;
									default: employee.AnnualRate = 0; break;
								}

							}
						}
					}
				}
			}
		}

		#endregion
	}
}
