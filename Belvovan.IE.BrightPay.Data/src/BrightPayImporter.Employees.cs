/*
 * Loads employees from a SQLite payroll database into Employee objects, along with the payroll
 * state found on one non-scheduled payslip per employee. The main query joins each employee to a
 * payslip and its period, and payslip values take priority over the employee's own defaults. Each
 * chosen payslip is stored in payslipRecords under the employee Id. That dictionary then decides
 * where department associations come from, and it drives the period-payment and daily-payment
 * imports. The departments, hourlyRates and dailyRates lists are read, not filled, so callers load
 * them before ImportEmployees. ImportPeriodPayments and ImportDailyPayments only iterate
 * payslipRecords, so they find nothing until it is populated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Linq;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class BrightPayImporter : INotifyPropertyChanged, INotifyPropertyChanging
    {
        /// <summary>
        /// Works in three passes over one connection: one query builds the employees and their
        /// payslip records, a second pass attaches departments and rates to each imported employee,
        /// and a third sets PeriodRate and AnnualRate from each payslip's period payments. Results
        /// go into the caller's employees list and payslipRecords dictionary, and nothing is
        /// returned.
        /// </summary>
        private static void ImportEmployees(SQLiteConnection connection,
            List<Employee> employees,
            Dictionary<long, PayslipRecord> payslipRecords,
            List<Department> departments,
            List<HourlyRate> hourlyRates,
            List<DailyRate> dailyRates)
        {
            // Holds the Ids in the order they were first read. It stops the join from producing
            // duplicate employees, and later passes walk it so that only employees from this call
            // are touched.
            var importedEmployeeIds = new List<long>();

            var command = connection.CreateCommand();

            // Deceased employees and employees with a LeaveDate are excluded. An employee whose
            // HasClosedPayslips is non-zero is kept only on the row whose payslip is their latest
            // non-scheduled one by period EndDate. An employee with HasClosedPayslips = 0 passes
            // on every joined row, or on one row with NULL payslip columns. Each COALESCE prefers
            // the payslip value and falls back to the employee column. IsZeroPayTaxRefundWithheld
            // falls back to the Employers table instead. The SSP fields fall back to 0.
            command.CommandText = @"
				SELECT
					Employees.Id,
					Employees.Guid,
					Employees.Image,
					Employees.Title,
					Employees.EncryptedName,
					Employees.EncryptedMiddleName,
					Employees.EncryptedSurname,
					Employees.AddressLine1,
					Employees.AddressLine2, 
					Employees.AddressLine3,
					Employees.AddressLine4,
					Employees.County,
					Employees.Eircode,
					Employees.Country,
					Employees.Gender,
					Employees.DateOfBirth, 
					Employees.Nationality, 
					Employees.EncryptedPassportNumber, 
					Employees.[HasPpsNumber],
					Employees.[EncryptedPpsNumber],
					Employees.[EmploymentStatus],
					Employees.[EmploymentId],
					Employees.[EncryptedWorksNumber],
					Employees.StartDate,
					Employees.Directorship,
					Employees.IsEarlyStatePension,
					Employees.IsShadowPayroll,
					--COALESCE(Payslips.CalculationBasis, Employees.CalculationBasis) CalculationBasis,
					--COALESCE(Payslips.PayeStatus, Employees.PayeStatus) PayeStatus,
					--COALESCE(Payslips.HasPayeMarginalRateRelief, Employees.HasPayeMarginalRateRelief) HasPayeMarginalRateRelief,
					--COALESCE(Payslips.PeriodPayeCredit, Employees.PeriodPayeCredit) PeriodPayeCredit,
					--COALESCE(Payslips.AnnualPayeCredit, Employees.AnnualPayeCredit) AnnualPayeCredit,
					--COALESCE(Payslips.PeriodPayeCutOffPoint, Employees.PeriodPayeCutOffPoint) PeriodPayeCutOffPoint,
					--COALESCE(Payslips.AnnualPayeCutOffPoint, Employees.AnnualPayeCutOffPoint) AnnualPayeCutOffPoint,
					--COALESCE(Payslips.UscStatus, Employees.UscStatus) UscStatus,
					--COALESCE(Payslips.PeriodUscCutOffPoint1, Employees.PeriodUscCutOffPoint1) PeriodUscCutOffPoint1,
					--COALESCE(Payslips.PeriodUscCutOffPoint2, Employees.PeriodUscCutOffPoint2) PeriodUscCutOffPoint2,
					--COALESCE(Payslips.PeriodUscCutOffPoint3, Employees.PeriodUscCutOffPoint3) PeriodUscCutOffPoint3,
					--COALESCE(Payslips.AnnualUscCutOffPoint1, Employees.AnnualUscCutOffPoint1) AnnualUscCutOffPoint1,
					--COALESCE(Payslips.AnnualUscCutOffPoint2, Employees.AnnualUscCutOffPoint2) AnnualUscCutOffPoint2,
					--COALESCE(Payslips.AnnualUscCutOffPoint3, Employees.AnnualUscCutOffPoint3) AnnualUscCutOffPoint3,
					COALESCE(Payslips.PrsiStatus, Employees.PrsiStatus) PrsiStatus,
					COALESCE(Payslips.PrsiType, Employees.PrsiType) PrsiType,
					COALESCE(Payslips.AscCalculationMethod, Employees.AscCalculationMethod) AscCalculationMethod,
					Employees.Reference,
					COALESCE(Payslips.SspIsEligible, 0) SspIsEligible,
					COALESCE(Payslips.SspTypicalWeeklyPay, 0) SspTypicalWeeklyPay,
					COALESCE(Payslips.SspTypicalWorkingDaysPerWeek, 0) SspTypicalWorkingDaysPerWeek,
					COALESCE(Payslips.IsZeroPayTaxRefundWithheld, (SELECT IsZeroPayTaxRefundWithheld FROM Employers)) IsZeroPayTaxRefundWithheld,
					--COALESCE(Payslips.AnnualLpt, Employees.AnnualLpt) AnnualLpt,
					Employees.IsMondayWorked,
					Employees.IsTuesdayWorked, 
					Employees.IsWednesdayWorked,
					Employees.IsThursdayWorked,
					Employees.IsFridayWorked,
					Employees.IsSaturdayWorked,
					Employees.IsSundayWorked,
					Employees.[AnnualLeaveEntitlementCalculationMethod],
					Employees.[LeaveYearStartDay],
					Employees.[NumberOfAnnualLeaveDaysFromPreviousYear],
					Employees.[NumberOfAnnualLeaveDaysInYear],
					Employees.[NumberOfAnnualLeaveDaysInMonth],
					Employees.[NumberOfHoursInDay],
					Employees.[NumberOfAnnualLeaveHoursFromPreviousYear],
					Employees.[IsAnnualLeaveCarriedOver],
					Employees.[IsAnnualLeaveAdjusted],
					Employees.[NumberOfAnnualLeaveDaysAdjustment],
					Employees.[NumberOfAnnualLeaveHoursAdjustment],
					Employees.[OverridingAnnualLeaveHoursRatio],
					COALESCE(Periods.PeriodTypeId, Employees.PeriodTypeId) PeriodTypeId,
					Employees.PaymentCalculationMethod,
					COALESCE(Payslips.DailyRate, Employees.DailyRate) DailyRate,
					COALESCE(Payslips.HourlyRate, Employees.HourlyRate) HourlyRate,
					Employees.PaymentMethod,
					Employees.PaymentBankName,
					Employees.PaymentBankBranch,
					Employees.PaymentBankSortCode,
					Employees.PaymentBankAccountName,
					Employees.PaymentBankAccountNumber,
					Employees.PaymentBankReference,
					Employees.[PaymentIban],
					Employees.[PaymentBic],
					Employees.JobTitle,
					Employees.StartDate,
					Employees.StartingSalary,
					Employees.EmploymentArrangements,
					Employees.NextReviewDate,
					Employees.DocumentPassword,
					Employees.MedicalInformation,
					Employees.Notes,
					Employees.CloudIsSelfServiceEnabled,
					Employees.CloudIsConfidential,
					COALESCE(Payslips.CsoRole, Employees.CsoRole) CsoRole,
					COALESCE(Payslips.CsoJobType, Employees.CsoJobType) CsoJobType,
					COALESCE(Payslips.CsoHoursPerWeek, Employees.CsoHoursPerWeek) CsoHoursPerWeek,
					COALESCE(Payslips.CsoIsMinimumWage, Employees.CsoIsMinimumWage) CsoIsMinimumWage,
					COALESCE(Payslips.CsoIsExcluded, Employees.CsoIsExcluded) CsoIsExcluded,
					Payslips.Id PayslipId,
					Periods.EndDate PeriodEndDate
				FROM Employees
					LEFT OUTER JOIN Payslips ON Employees.Id = Payslips.EmployeeId AND IsScheduled = 0
					LEFT OUTER JOIN Periods ON Payslips.PeriodId = Periods.Id
				WHERE 
					Employees.IsDeceased = 0
					AND Employees.LeaveDate IS NULL 
					AND (Employees.HasClosedPayslips = 0 OR Payslips.Id IN (SELECT Payslips.Id FROM Payslips INNER JOIN Periods ON Payslips.PeriodId = Periods.Id WHERE Payslips.EmployeeId = Employees.Id AND IsScheduled = 0 ORDER BY Periods.EndDate DESC LIMIT 1))
				";

            using (var reader = command.ExecuteReader())
            {
                // A single employee can come back on several rows because of the payslip join.
                while (reader.Read())
                {
                    var employeeId = (long)reader["Id"];

                    // Only the first row read for an Id is used. Later rows with the same Id are
                    // skipped whole, including their payslip columns.
                    if (!importedEmployeeIds.Contains(employeeId))
                    {
                        importedEmployeeIds.Add(employeeId);

                        var employee = new Employee();
                        // Each call names a result column to copy onto the new Employee. The
                        // two-argument form has no explicit property name or converter.
                        GetDataReaderFieldValue(reader, "Id", employee);
                        GetDataReaderFieldValue(reader, "Guid", employee);
                        GetDataReaderFieldValue(reader, "Image", employee);
                        GetDataReaderFieldValue(reader, "Title", employee);
                        GetDataReaderFieldValue(reader, "EncryptedName", employee);
                        GetDataReaderFieldValue(reader, "EncryptedMiddleName", employee);
                        GetDataReaderFieldValue(reader, "EncryptedSurname", employee);
                        GetDataReaderFieldValue(reader, "AddressLine1", employee);
                        GetDataReaderFieldValue(reader, "AddressLine2", employee);
                        GetDataReaderFieldValue(reader, "AddressLine3", employee);
                        // The extra string argument here is the same as the column name.
                        GetDataReaderFieldValue(reader, "AddressLine4", employee, "AddressLine4");
                        GetDataReaderFieldValue(reader, "County", employee);
                        GetDataReaderFieldValue(reader, "Eircode", employee);
                        GetDataReaderFieldValue(reader, "Country", employee);
                        // SQLite returns integer columns as boxed long. The lambda unboxes to long
                        // first, because unboxing straight to int or to the enum would throw. It
                        // then narrows to int and casts to the enum. The other enum columns below
                        // use the same pattern.
                        GetDataReaderFieldValue(reader, "Gender", employee, v => (Gender)(int)(long)v);
                        GetDataReaderFieldValue(reader, "DateOfBirth", employee);
                        GetDataReaderFieldValue(reader, "Nationality", employee);
                        GetDataReaderFieldValue(reader, "EncryptedPassportNumber", employee);
                        GetDataReaderFieldValue(reader, "HasPpsNumber", employee);
                        GetDataReaderFieldValue(reader, "EncryptedPpsNumber", employee);
                        GetDataReaderFieldValue(reader, "EmploymentStatus", employee);
                        GetDataReaderFieldValue(reader, "EmploymentId", employee);
                        GetDataReaderFieldValue(reader, "EncryptedWorksNumber", employee);
                        GetDataReaderFieldValue(reader, "StartDate", employee);
                        GetDataReaderFieldValue(reader, "Directorship", employee, v => (Directorship)(int)(long)v);
                        GetDataReaderFieldValue(reader, "IsEarlyStatePension", employee);
                        GetDataReaderFieldValue(reader, "IsShadowPayroll", employee);
                        GetDataReaderFieldValue(reader, "PrsiStatus", employee);
                        GetDataReaderFieldValue(reader, "PrsiType", employee);
                        GetDataReaderFieldValue(reader, "AscCalculationMethod", employee);
                        GetDataReaderFieldValue(reader, "Reference", employee);
                        GetDataReaderFieldValue(reader, "IsMondayWorked", employee);
                        GetDataReaderFieldValue(reader, "IsTuesdayWorked", employee);
                        GetDataReaderFieldValue(reader, "IsWednesdayWorked", employee);
                        GetDataReaderFieldValue(reader, "IsThursdayWorked", employee);
                        GetDataReaderFieldValue(reader, "IsFridayWorked", employee);
                        GetDataReaderFieldValue(reader, "IsSaturdayWorked", employee);
                        GetDataReaderFieldValue(reader, "IsSundayWorked", employee);
                        GetDataReaderFieldValue(reader, "AnnualLeaveEntitlementCalculationMethod", employee, v => (AnnualLeaveEntitlementCalculationMethod)(int)(long)v);
                        GetDataReaderFieldValue(reader, "LeaveYearStartDay", employee);
                        GetDataReaderFieldValue(reader, "NumberOfAnnualLeaveDaysFromPreviousYear", employee);
                        GetDataReaderFieldValue(reader, "NumberOfAnnualLeaveDaysInYear", employee);
                        GetDataReaderFieldValue(reader, "NumberOfAnnualLeaveDaysInMonth", employee);
                        GetDataReaderFieldValue(reader, "NumberOfHoursInDay", employee);
                        GetDataReaderFieldValue(reader, "NumberOfAnnualLeaveHoursFromPreviousYear", employee);
                        GetDataReaderFieldValue(reader, "IsAnnualLeaveCarriedOver", employee);
                        GetDataReaderFieldValue(reader, "IsAnnualLeaveAdjusted", employee);
                        GetDataReaderFieldValue(reader, "NumberOfAnnualLeaveDaysAdjustment", employee);
                        GetDataReaderFieldValue(reader, "NumberOfAnnualLeaveHoursAdjustment", employee);
                        // When a payslip row was joined, this is the period type of that payslip's
                        // period, not the employee's default.
                        GetDataReaderFieldValue(reader, "PeriodTypeId", employee);
                        GetDataReaderFieldValue(reader, "PaymentCalculationMethod", employee, v => (PaymentCalculationMethod)(int)(long)v);
                        // Both rates prefer the value stored on the joined payslip.
                        GetDataReaderFieldValue(reader, "DailyRate", employee);
                        GetDataReaderFieldValue(reader, "HourlyRate", employee);
                        GetDataReaderFieldValue(reader, "PaymentMethod", employee, v => (PaymentMethod)(int)(long)v);
                        GetDataReaderFieldValue(reader, "PaymentBankName", employee);
                        GetDataReaderFieldValue(reader, "PaymentBankBranch", employee);
                        GetDataReaderFieldValue(reader, "PaymentBankSortCode", employee);
                        GetDataReaderFieldValue(reader, "PaymentBankAccountName", employee);
                        GetDataReaderFieldValue(reader, "PaymentBankAccountNumber", employee);
                        GetDataReaderFieldValue(reader, "PaymentBankReference", employee);
                        GetDataReaderFieldValue(reader, "PaymentIban", employee);
                        GetDataReaderFieldValue(reader, "PaymentBic", employee);
                        GetDataReaderFieldValue(reader, "JobTitle", employee);
                        GetDataReaderFieldValue(reader, "StartDate", employee);
                        GetDataReaderFieldValue(reader, "StartingSalary", employee);
                        GetDataReaderFieldValue(reader, "EmploymentArrangements", employee);
                        GetDataReaderFieldValue(reader, "NextReviewDate", employee);
                        GetDataReaderFieldValue(reader, "DocumentPassword", employee);
                        GetDataReaderFieldValue(reader, "MedicalInformation", employee);
                        GetDataReaderFieldValue(reader, "Notes", employee);
                        GetDataReaderFieldValue(reader, "CloudIsSelfServiceEnabled", employee);
                        GetDataReaderFieldValue(reader, "CloudIsConfidential", employee);
                        GetDataReaderFieldValue(reader, "CsoRole", employee, v => (CsoRole)(int)(long)v);
                        GetDataReaderFieldValue(reader, "CsoJobType", employee, v => (CsoJobType)(int)(long)v);
                        GetDataReaderFieldValue(reader, "CsoHoursPerWeek", employee);
                        GetDataReaderFieldValue(reader, "CsoIsMinimumWage", employee);
                        GetDataReaderFieldValue(reader, "CsoIsExcluded", employee);

                        // Replaces whatever HasPpsNumber the row supplied. The flag is true only
                        // when EncryptedPpsNumber is neither null nor empty.
                        employee.HasPpsNumber = !string.IsNullOrEmpty(employee.EncryptedPpsNumber);

                        if (employee.HasPpsNumber)
                        {
                            // Runs before employees.Add, so the list passed in holds the employees
                            // added earlier and not this one.
                            employee.SetEmploymentId(employees, reader["EmploymentId"] as string);
                        }

                        employees.Add(employee);

                        // With no joined payslip the column comes back as DBNull. Such an employee
                        // gets no payslip record and later uses its own department associations.
                        if (reader["PayslipId"] != null && !(reader["PayslipId"] is DBNull))
                        {
                            // Keyed by employee Id, so at most one payslip is kept per employee.
                            // The SSP amounts go through Convert.ChangeType because the column may
                            // come back as long or double rather than decimal. The two flags are
                            // true only when the stored integer is exactly 1.
                            payslipRecords[(long)reader["Id"]] = new PayslipRecord((long)reader["PayslipId"], (DateTime)reader["PeriodEndDate"])
                            {
                                SspIsEligible = (long)reader["SspIsEligible"] == 1,
                                SspTypicalWeeklyPay = (decimal)Convert.ChangeType(reader["SspTypicalWeeklyPay"], typeof(decimal)),
                                SspTypicalWorkingDaysPerWeek = (decimal)Convert.ChangeType(reader["SspTypicalWorkingDaysPerWeek"], typeof(decimal)),
                                IsZeroPayTaxRefundWithheld = (long)reader["IsZeroPayTaxRefundWithheld"] == 1
                            };
                        }
                    }
                }

                reader.Close();
            }

            // Departments
            foreach (var employeeId in importedEmployeeIds)
            {
                // The lookup runs over the whole employees list, so it also sees entries the
                // caller put there before this call.
                var employee = employees.FirstOrDefault(e => e.Id == employeeId);

                if (employee != null)
                {
                    // Associations come from the chosen payslip when there is one, otherwise from
                    // the employee's standing associations. For example, an employee whose payslip
                    // record has Id 812 is looked up in PayslipDepartmentAssociations with
                    // PayslipId = 812.
                    var usePayslipData = payslipRecords.ContainsKey(employeeId);

                    command = connection.CreateCommand();
                    command.CommandText = usePayslipData
                        ? "SELECT * FROM PayslipDepartmentAssociations WHERE PayslipId = " + payslipRecords[employeeId].Id
                        : "SELECT * FROM EmployeeDepartmentAssociations WHERE EmployeeId = " + employeeId;

                    using (var dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // Matches on ImportedId, which ties a department object to its
                            // database Id. A DepartmentId with no loaded department is skipped
                            // without error.
                            var department = departments.FirstOrDefault(e => e.ImportedId == (long)dr["DepartmentId"]);

                            if (department != null)
                            {
                                var association = new EmployeeDepartmentAssociation();
                                // Weighting and IsPrimary come from whichever association table
                                // was queried. The Department reference is set directly from the
                                // already-loaded list.
                                GetDataReaderFieldValue(dr, "Weighting", association, "Weighting");
                                GetDataReaderFieldValue(dr, "IsPrimary", association, "IsPrimary");
                                association.Department = department;

                                employee.DepartmentAssociations.Add(association);
                            }
                        }

                        dr.Close();
                    }

                    // Rates are not queried here. They are picked out of the lists the caller
                    // already loaded, by EmployeeId, and shared by reference.
                    foreach (var hourlyRate in hourlyRates.Where(e => e.EmployeeId == employeeId))
                    {
                        employee.HourlyRates.Add(hourlyRate);
                    }

                    foreach (var dailyRate in dailyRates.Where(e => e.EmployeeId == employeeId))
                    {
                        employee.DailyRates.Add(dailyRate);
                    }
                }
            }

            // Payments
            if (payslipRecords.Any())
            {
                foreach (var payslip in payslipRecords)
                {
                    // Runs on whichever command was created last in the department pass. The
                    // employee Id is selected as a literal first column so each row can be matched
                    // back to its employee.
                    command.CommandText = $"SELECT {payslip.Key}, Amount FROM PeriodPayments WHERE PayslipId = {payslip.Value.Id};";

                    using (SQLiteDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // Reads back the literal employee Id from the first column and
                            // compares it with each employee's Id.
                            var employee = employees.FirstOrDefault(e => e.Id == dr.GetInt32(0));

                            if (employee != null)
                            {
                                // One payslip can have several period payments. Each row
                                // overwrites PeriodRate, so the last row read sets both PeriodRate
                                // and AnnualRate.
                                employee.PeriodRate = dr.GetDecimal(1);

                                // AnnualRate is PeriodRate times the number of periods in a year,
                                // passed through RoundToNearestPenny. For example, a weekly 480.50
                                // gives 480.50 × 52 = 24,986.00, and a monthly 2,083.33 gives
                                // 24,999.96.
                                if (employee.PeriodTypeId == PeriodTypeId.Week)
                                {
                                    employee.AnnualRate = (employee.PeriodRate.Value * 52).RoundToNearestPenny();
                                }
                                else if (employee.PeriodTypeId == PeriodTypeId.Fortnight)
                                {
                                    employee.AnnualRate = (employee.PeriodRate.Value * 26).RoundToNearestPenny();
                                }
                                else if (employee.PeriodTypeId == PeriodTypeId.FourWeek)
                                {
                                    employee.AnnualRate = (employee.PeriodRate.Value * 13).RoundToNearestPenny();
                                }
                                else if (employee.PeriodTypeId == PeriodTypeId.Month)
                                {
                                    employee.AnnualRate = (employee.PeriodRate.Value * 12).RoundToNearestPenny();
                                }
                                else if (employee.PeriodTypeId == PeriodTypeId.Quarter)
                                {
                                    employee.AnnualRate = (employee.PeriodRate.Value * 4).RoundToNearestPenny();
                                }
                                else
                                {
                                    // Any period type not listed above gets an AnnualRate of 0
                                    // rather than an error.
                                    employee.AnnualRate = 0;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects every period payment on each employee's chosen payslip as a repeatable item,
        /// one database row per AddRepeatableEmployeeItem call. Payslips are taken only from
        /// payslipRecords, so employees without a payslip record contribute nothing.
        /// </summary>
        private static void ImportPeriodPayments(SQLiteConnection connection,
            Dictionary<long, PayslipRecord> payslipRecords,
            Dictionary<long, List<Dictionary<string, object>>> repeatableEmployeeItems)
        {
            var command = connection.CreateCommand();

            if (payslipRecords.Any())
            {
                foreach (var payslip in payslipRecords)
                {
                    // The first column is the employee Id taken from the dictionary key, since
                    // PeriodPayments rows are filtered by payslip, not by employee. Amount is
                    // returned as 0 when IsZeroisedWhenRepeated is non-zero. The flag itself is
                    // still selected, so the item keeps it.
                    command.CommandText = $@"SELECT {payslip.Key}, CASE WHEN IsZeroisedWhenRepeated = 0 THEN [Amount] ELSE 0 END [Amount], [IsPayeDeducted], [IsEmployeePrsiDeducted], [IsEmployerPrsiDeducted], [IsUscDeducted], [IsAscDeducted], [IsPensionDeducted], [IsVisibleOnPayslip], [DescriptionOnPayslip], [IsZeroisedWhenRepeated], [ReverseCalculationTarget], [TargetAmount], [IsTargetAmountPersistent], [Order] FROM PeriodPayments WHERE PayslipId = {payslip.Value.Id};";

                    using (SQLiteDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // Gets the open reader positioned on the current row, plus the
                            // PeriodPayment type.
                            AddRepeatableEmployeeItem(repeatableEmployeeItems, typeof(PeriodPayment), dr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as ImportPeriodPayments, but over DailyPayments rows, which are handed on as
        /// DailyPayment items.
        /// </summary>
        private static void ImportDailyPayments(SQLiteConnection connection,
            Dictionary<long, PayslipRecord> payslipRecords,
            Dictionary<long, List<Dictionary<string, object>>> repeatableEmployeeItems)
        {
            var command = connection.CreateCommand();

            if (payslipRecords.Any())
            {
                foreach (var payslip in payslipRecords)
                {
                    // Here only Days is zeroed when IsZeroisedWhenRepeated is non-zero. Amount and
                    // CustomRate are returned as stored. The employee Id literal again comes
                    // first, so each row can be tied to its employee.
                    command.CommandText = $@"SELECT {payslip.Key}, [IsUsingWorkingDays], CASE WHEN IsZeroisedWhenRepeated = 0 THEN [Days] ELSE 0 END [Days], [IsUsingStandardRate], [DailyRateId], [Multiplier], [CustomRate], [CustomDescription], [CustomIsOvertime], [Amount], [IsPayeDeducted], [IsEmployeePrsiDeducted], [IsEmployerPrsiDeducted], [IsUscDeducted], [IsAscDeducted], [IsPensionDeducted], [IsVisibleOnPayslip], [DescriptionOnPayslip], [IsZeroisedWhenRepeated], [Order] FROM DailyPayments WHERE PayslipId = {payslip.Value.Id};";

                    using (SQLiteDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            AddRepeatableEmployeeItem(repeatableEmployeeItems, typeof(DailyPayment), dr);
                        }
                    }
                }
            }
        }
    }
}
