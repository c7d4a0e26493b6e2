/*
 * Reads contact details, benefits, attachment orders and sick and maternity leave from a SQLite
 * payroll database and attaches them to Employee and Subcontractor objects that have already been
 * loaded. Each import method runs one query and matches each row to a payee by id, using a linear
 * FirstOrDefault search of the supplied list. It then copies columns into a new model object
 * through GetDataReaderFieldValue and adds that object to the payee's collection. Rows that match
 * no payee are skipped, so the payee lists must be filled before these methods run. Several
 * queries use Constants.StartOfPayrollCalendar to leave out older benefits and leave records.
 */
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Benefits;
using Belvovan.UK.BrightPay.Data.Importing;
using Belvovan.UK.Workings;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace Belvovan.UK.BrightPay.Importing
{
	public partial class BrightPayImporter : IImporter
	{
		/// <summary>
		/// Each email row belongs to either an employee or a subcontractor. EmployeeId is tried
		/// first, and SubcontractorId is tried only when EmployeeId is null or matches no loaded
		/// employee. A row matching neither is dropped. Each lookup scans its whole list, so the
		/// cost grows with rows times payees.
		/// </summary>
		private static void ImportEmailAddressses(SQLiteConnection connection, List<Employee> employees, List<Subcontractor> subcontractors)
		{
			SQLiteCommand command = connection.CreateCommand();
			command.CommandText = "SELECT * FROM EmailAddresses";
			using (SQLiteDataReader dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					// The DBNull test comes before the cast because casting DBNull to long throws.
					// The cast also needs the column value boxed as a 64-bit integer.
					IPayee payee = (dr["EmployeeId"] is DBNull) ? null : employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);
					if (payee == null)
					{
						payee = (dr["SubcontractorId"] is DBNull) ? null : subcontractors.FirstOrDefault(e => e.Id == (long)dr["SubcontractorId"]);
						if (payee == null)
						{
							// Payee might have been deleted
							continue;
						}
					}
					EmailAddress email = new EmailAddress();
					// The three-argument overload is used here with no target property name,
					// unlike the emergency contact import, which names each property explicitly.
					GetDataReaderFieldValue(dr, "Id", email);
					GetDataReaderFieldValue(dr, "Type", email);
					GetDataReaderFieldValue(dr, "Value", email);
					GetDataReaderFieldValue(dr, "IsPrimary", email);
					// By this point payee is non-null and came from one of the two lists, so
					// anything that is not an Employee is a Subcontractor and the cast succeeds.
					if (payee is Employee)
					{
						((Employee)payee).EmailAddresses.Add(email);
					}
					else
					{
						((Subcontractor)payee).EmailAddresses.Add(email);
					}
				}
				dr.Close();
			}
		}

		/// <summary>
		/// Phone numbers are matched in the same way as email addresses: employee first, then
		/// subcontractor, and rows with no matching payee are skipped.
		/// </summary>
		private static void ImportPhoneNumbers(SQLiteConnection connection, List<Employee> employees, List<Subcontractor> subcontractors)
		{
			SQLiteCommand command = connection.CreateCommand();
			command.CommandText = "SELECT * FROM PhoneNumbers";
			using (SQLiteDataReader dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					IPayee payee = (dr["EmployeeId"] is DBNull) ? null : employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);
					if (payee == null)
					{
						payee = (dr["SubcontractorId"] is DBNull) ? null : subcontractors.FirstOrDefault(e => e.Id == (long)dr["SubcontractorId"]);
						if (payee == null)
						{
							// Payee might have been deleted
							continue;
						}
					}
					PhoneNumber phone = new PhoneNumber();
					GetDataReaderFieldValue(dr, "Id", phone);
					GetDataReaderFieldValue(dr, "Type", phone);
					GetDataReaderFieldValue(dr, "Value", phone);
					GetDataReaderFieldValue(dr, "IsPrimary", phone);
					if (payee is Employee)
					{
						((Employee)payee).PhoneNumbers.Add(phone);
					}
					else
					{
						((Subcontractor)payee).PhoneNumbers.Add(phone);
					}
				}
				dr.Close();
			}
		}

		/// <summary>
		/// Emergency contacts are attached only to employees, and rows whose EmployeeId matches no
		/// loaded employee are ignored.
		/// </summary>
		private static void ImportEmergencyContacts(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();
			command.CommandText = "SELECT * FROM EmergencyContacts";
			using (SQLiteDataReader dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					// EmployeeId is cast with no DBNull check here, so a row with a null
					// EmployeeId raises an InvalidCastException instead of being skipped.
					Employee employee = employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);
					if (employee != null)
					{
						EmergencyContact emergencyContact = new EmergencyContact();
						GetDataReaderFieldValue(dr, "Id", emergencyContact, "Id");
						GetDataReaderFieldValue(dr, "IsPrimary", emergencyContact, "IsPrimary");
						GetDataReaderFieldValue(dr, "Name", emergencyContact, "Name");
						GetDataReaderFieldValue(dr, "Relationship", emergencyContact, "Relationship");
						GetDataReaderFieldValue(dr, "PhoneNumber", emergencyContact, "PhoneNumber");
						GetDataReaderFieldValue(dr, "MobileNumber", emergencyContact, "MobileNumber");
						GetDataReaderFieldValue(dr, "Address", emergencyContact, "Address");
						GetDataReaderFieldValue(dr, "Notes", emergencyContact, "Notes");
						employee.EmergencyContacts.Add(emergencyContact);
					}
				}
				dr.Close();
			}
		}

		/// <summary>
		/// Works in two phases. The first reads the benefit rows and keeps those whose employee is
		/// loaded. The second loads each kept benefit's properties and then adjusts the fuel
		/// settings.
		/// </summary>
		private static void ImportBenefits(SQLiteConnection connection, List<Employee> employees)
		{
			// Keyed by the database Id, which is not copied onto Benefit itself. This lets
			// properties be attached after the first reader has closed.
			Dictionary<long, Benefit> benefits = new Dictionary<long, Benefit>();
			SQLiteCommand command = connection.CreateCommand();
			// Keeps every recurring benefit. A one-time benefit is kept only if it is a car whose
			// ToDate property is null or on or after the payroll calendar start. For example, a
			// one-time car with no ToDate is kept, a one-time car ending the day before the start
			// is dropped, and a one-time non-car benefit is always dropped. The date is compared
			// as yyyy-MM-dd text.
			command.CommandText = $@"
				SELECT * FROM Benefits
				WHERE
					([Repetition] != {(int)PayItemRepetition.OneTime})
					OR ([Type] = {(int)BenefitType.Car} AND [Id] IN (SELECT BenefitId FROM BenefitProperties WHERE [Name] = 'ToDate' AND ([DateValue] IS NULL OR [DateValue] >= '{Constants.StartOfPayrollCalendar:yyyy-MM-dd}')))
			";
			using (SQLiteDataReader dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					Employee employee = employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);
					if (employee != null)
					{
						Benefit benefit = new Benefit();
						GetDataReaderFieldValue(dr, "Type", benefit);
						GetDataReaderFieldValue(dr, "Repetition", benefit);
						GetDataReaderFieldValue(dr, "TaxAccountingMethod", benefit);
						GetDataReaderFieldValue(dr, "DateUpdated", benefit);
						GetDataReaderFieldValue(dr, "DateSubmitted", benefit);
						GetDataReaderFieldValue(dr, "IsAmended", benefit);
						employee.Benefits.Add(benefit);
						benefits[(long)dr["Id"]] = benefit;
					}
				}
				dr.Close();
			}
			// Properties are fetched with one extra query per kept benefit, run only after the
			// first reader is closed. Ten benefits therefore mean ten more queries.
			foreach (long benefitId in benefits.Keys)
			{
				SQLiteCommand propertyCommand = connection.CreateCommand();
				propertyCommand.CommandText = $"SELECT * FROM BenefitProperties WHERE [BenefitId] = {benefitId}";
				using (SQLiteDataReader dr = propertyCommand.ExecuteReader())
				{
					while (dr.Read())
					{
						BenefitProperty benefitProperty = new BenefitProperty();
						GetDataReaderFieldValue(dr, "Name", benefitProperty);
						GetDataReaderFieldValue(dr, "Order", benefitProperty);
						GetDataReaderFieldValue(dr, "StringValue", benefitProperty);
						GetDataReaderFieldValue(dr, "DecimalValue", benefitProperty);
						GetDataReaderFieldValue(dr, "DateValue", benefitProperty);
						GetDataReaderFieldValue(dr, "BooleanValue", benefitProperty);
						benefits[benefitId].Properties.Add(benefitProperty);
					}
					dr.Close();
				}
				// A Car is built over every loaded benefit, with no check on the benefit type.
				Car carBenefit = new Car(benefits[benefitId]);
				// Clears free fuel that was withdrawn before the payroll calendar start. Fuel
				// withdrawn one day before the start resets all three fuel values. Fuel withdrawn
				// on the start date is left unchanged because the comparison is strict.
				if (carBenefit.IsFuelProvided && carBenefit.DateFreeFuelWithdrawn != null && carBenefit.DateFreeFuelWithdrawn < Constants.StartOfPayrollCalendar)
				{
					carBenefit.IsFuelProvided = false;
					carBenefit.DateFreeFuelWithdrawn = null;
					carBenefit.IsFreeFuelReinstated = false;
				}
			}
		}

		/// <summary>
		/// Groups one record under the id in column 0, which must be a 64-bit integer. The item is
		/// a dictionary of every other column by name, plus an EntityType entry holding
		/// type.FullName. For example, a row (7, Amount = 10) adds {EntityType, Amount = 10} to the
		/// list for key 7 and creates that list if it is absent. A column named EntityType would
		/// overwrite the entry set first.
		/// </summary>
		private static void AddRepeatableEmployeeItem(Dictionary<long, List<Dictionary<string, object>>> repeatableItems, Type type, IDataRecord dr)
		{
			long employeeId = dr.GetInt64(0);
			if (!repeatableItems.ContainsKey(employeeId))
			{
				repeatableItems[employeeId] = new List<Dictionary<string, object>>();
			}
			Dictionary<string, object> item = new Dictionary<string, object>();
			item["EntityType"] = type.FullName;
			for (int fieldNum = 1; fieldNum < dr.FieldCount; fieldNum++)
			{
				item[dr.GetName(fieldNum)] = dr.GetValue(fieldNum);
			}
			repeatableItems[employeeId].Add(item);
		}
		/// <summary>
		/// Same grouping as AddRepeatableEmployeeItem, but column 0 is read as a subcontractor id.
		/// </summary>
		private static void AddRepeatableSubcontractorItem(Dictionary<long, List<Dictionary<string, object>>> repeatableItems, Type type, IDataRecord dr)
		{
			long subcontractorId = dr.GetInt64(0);
			if (!repeatableItems.ContainsKey(subcontractorId))
			{
				repeatableItems[subcontractorId] = new List<Dictionary<string, object>>();
			}
			Dictionary<string, object> item = new Dictionary<string, object>();
			item["EntityType"] = type.FullName;
			for (int fieldNum = 1; fieldNum < dr.FieldCount; fieldNum++)
			{
				item[dr.GetName(fieldNum)] = dr.GetValue(fieldNum);
			}
			repeatableItems[subcontractorId].Add(item);
		}

		/// <summary>
		/// Imports only incomplete orders. Each order is left-joined to at most one deduction: the
		/// one on a closed payslip (IsOpen = 0) whose period has the latest EndDate. COALESCE lets
		/// that deduction's values replace the order's Starting values, so the order resumes from
		/// its last closed deduction. Without a closed deduction, the order's own starting values
		/// are used. CumulativeAmount is imported as 0 and folded into StartingCumulativeAmount.
		/// For example, starting 100 plus cumulative 250 gives a StartingCumulativeAmount of 350.
		/// </summary>
		private static void ImportAttachmentOrders(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();
			command.CommandText = @"
				SELECT
					AttachmentOrders.EmployeeId,
					AttachmentOrders.Id,
					AttachmentOrders.Type,
					AttachmentOrders.Description,
					AttachmentOrders.Reference,
					AttachmentOrders.DateMade,
					AttachmentOrders.DateReceived,
					AttachmentOrders.StartDate,
					AttachmentOrders.EndDate,
					AttachmentOrders.TotalAmount,
					0 CumulativeAmount,
					COALESCE(AttachmentOrderDeductions.IsPriority, AttachmentOrders.StartingIsPriority) StartingIsPriority,
					COALESCE(AttachmentOrderDeductions.IsStandalone, AttachmentOrders.StartingIsStandalone) StartingIsStandalone,
					COALESCE(AttachmentOrderDeductions.IsFixedAmount, AttachmentOrders.StartingIsFixedAmount) StartingIsFixedAmount,
					COALESCE(AttachmentOrderDeductions.PeriodAmount, AttachmentOrders.StartingPeriodAmount) StartingPeriodAmount,
					COALESCE(AttachmentOrderDeductions.DailyAmount, AttachmentOrders.StartingDailyAmount) StartingDailyAmount,
					COALESCE(AttachmentOrderDeductions.IsPercentageProtectedEarnings, AttachmentOrders.StartingIsPercentageProtectedEarnings) StartingIsPercentageProtectedEarnings,
					COALESCE(AttachmentOrderDeductions.ProtectedEarnings, AttachmentOrders.StartingProtectedEarnings) StartingProtectedEarnings,
					COALESCE(AttachmentOrderDeductions.IsLiableToAdminCharge, AttachmentOrders.StartingIsLiableToAdminCharge) StartingIsLiableToAdminCharge,
					COALESCE(AttachmentOrderDeductions.Shortfall, AttachmentOrders.StartingShortfall) StartingShortfall,
					COALESCE(AttachmentOrderDeductions.EarningsShortfall, AttachmentOrders.StartingEarningsShortfall) StartingEarningsShortfall,
					(AttachmentOrders.StartingCumulativeAmount + AttachmentOrders.CumulativeAmount) StartingCumulativeAmount,
					AttachmentOrders.IsComplete,
					AttachmentOrders.IsTotalAmountApplicable,
					AttachmentOrders.Notes
				FROM AttachmentOrders
					LEFT OUTER JOIN AttachmentOrderDeductions ON AttachmentOrders.Id = AttachmentOrderDeductions.AttachmentOrderId
						AND AttachmentOrderDeductions.Id IN (
							SELECT AttachmentOrderDeductions.Id
							FROM AttachmentOrderDeductions
								INNER JOIN Payslips ON AttachmentOrderDeductions.PayslipId = Payslips.Id
								INNER JOIN Periods ON Payslips.PeriodId = Periods.Id
							WHERE AttachmentOrderDeductions.AttachmentOrderId = AttachmentOrders.Id
								AND Payslips.IsOpen = 0
							ORDER BY Periods.EndDate DESC LIMIT 1
						)
				WHERE AttachmentOrders.IsComplete = 0
				";
			// The row is matched on the EmployeeId column, which the query selects first.
			using (SQLiteDataReader dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					Employee employee = employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);
					if (employee != null)
					{
						AttachmentOrder attachmentOrder = new AttachmentOrder();
						GetDataReaderFieldValue(dr, "Id", attachmentOrder, "Id");
						// Type is read with the three-argument overload, unlike the fields around
						// it, which name their target property.
						GetDataReaderFieldValue(dr, "Type", attachmentOrder);
						GetDataReaderFieldValue(dr, "Description", attachmentOrder, "Description");
						GetDataReaderFieldValue(dr, "Reference", attachmentOrder, "Reference");
						GetDataReaderFieldValue(dr, "DateMade", attachmentOrder, "DateMade");
						GetDataReaderFieldValue(dr, "DateReceived", attachmentOrder, "DateReceived");
						GetDataReaderFieldValue(dr, "StartDate", attachmentOrder, "StartDate");
						GetDataReaderFieldValue(dr, "EndDate", attachmentOrder, "EndDate");
						GetDataReaderFieldValue(dr, "TotalAmount", attachmentOrder, "TotalAmount");
						GetDataReaderFieldValue(dr, "CumulativeAmount", attachmentOrder, "CumulativeAmount");
						GetDataReaderFieldValue(dr, "StartingIsPriority", attachmentOrder, "StartingIsPriority");
						GetDataReaderFieldValue(dr, "StartingIsStandalone", attachmentOrder, "StartingIsStandalone");
						GetDataReaderFieldValue(dr, "StartingIsFixedAmount", attachmentOrder, "StartingIsFixedAmount");
						GetDataReaderFieldValue(dr, "StartingPeriodAmount", attachmentOrder, "StartingPeriodAmount");
						GetDataReaderFieldValue(dr, "StartingDailyAmount", attachmentOrder, "StartingDailyAmount");
						GetDataReaderFieldValue(dr, "StartingIsPercentageProtectedEarnings", attachmentOrder, "StartingIsPercentageProtectedEarnings");
						GetDataReaderFieldValue(dr, "StartingProtectedEarnings", attachmentOrder, "StartingProtectedEarnings");
						GetDataReaderFieldValue(dr, "StartingIsLiableToAdminCharge", attachmentOrder, "StartingIsLiableToAdminCharge");
						GetDataReaderFieldValue(dr, "StartingShortfall", attachmentOrder, "StartingShortfall");
						GetDataReaderFieldValue(dr, "StartingEarningsShortfall", attachmentOrder, "StartingEarningsShortfall");
						GetDataReaderFieldValue(dr, "StartingCumulativeAmount", attachmentOrder, "StartingCumulativeAmount");
						GetDataReaderFieldValue(dr, "IsComplete", attachmentOrder, "IsComplete");
						GetDataReaderFieldValue(dr, "IsTotalAmountApplicable", attachmentOrder, "IsTotalAmountApplicable");
						GetDataReaderFieldValue(dr, "Notes", attachmentOrder, "Notes");
						employee.AttachmentOrders.Add(attachmentOrder);
					}
				}
				dr.Close();
			}
		}

		/// <summary>
		/// Each sick leave is attached to its employee, and leaves for unloaded employees are
		/// skipped.
		/// </summary>
		private static void ImportSickLeaves(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();
			// Keeps leave starting on or after the date three years before the payroll calendar
			// start, and drops rows with a null StartDate. A leave starting exactly three years
			// before is kept because the test is >=, while one starting a day earlier is dropped.
			// The date is compared as yyyy-MM-dd text.
			command.CommandText = $"SELECT * FROM SickLeaves WHERE StartDate IS NOT NULL AND StartDate >= '{Constants.StartOfPayrollCalendar.AddYears(-3):yyyy-MM-dd}'";
			using (SQLiteDataReader dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					Employee employee = employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);
					if (employee != null)
					{
						SickLeave sickLeave = new SickLeave();
						GetDataReaderFieldValue(dr, "Id", sickLeave, "Id");
						GetDataReaderFieldValue(dr, "StartDate", sickLeave, "StartDate");
						GetDataReaderFieldValue(dr, "EndDate", sickLeave, "EndDate");
						GetDataReaderFieldValue(dr, "StatutoryPayStartDate", sickLeave, "StatutoryPayStartDate");
						GetDataReaderFieldValue(dr, "IsOverridingAverageWeeklyEarnings", sickLeave, "IsOverridingAverageWeeklyEarnings");
						GetDataReaderFieldValue(dr, "IsNotEntitledToSsp", sickLeave, "IsNotEntitledToSsp");
						GetDataReaderFieldValue(dr, "AverageWeeklyEarnings", sickLeave, "AverageWeeklyEarnings");
						employee.SickLeaves.Add(sickLeave);
					}
				}
				dr.Close();
			}
		}

		/// <summary>
		/// Uses the same three-year window and employee matching as ImportSickLeaves.
		/// </summary>
		private static void ImportMaternityLeaves(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();
			command.CommandText = $"SELECT * FROM MaternityLeaves WHERE StartDate IS NOT NULL AND StartDate >= '{Constants.StartOfPayrollCalendar.AddYears(-3):yyyy-MM-dd}'";
			using (SQLiteDataReader dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					Employee employee = employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);
					if (employee != null)
					{
						MaternityLeave maternityLeave = new MaternityLeave();
						GetDataReaderFieldValue(dr, "Id", maternityLeave, "Id");
						GetDataReaderFieldValue(dr, "ExpectedBirthDate", maternityLeave, "ExpectedBirthDate");
						GetDataReaderFieldValue(dr, "ExpectedWeekOfChildbirth", maternityLeave, "ExpectedWeekOfChildbirth");
						GetDataReaderFieldValue(dr, "QualifyingWeek", maternityLeave, "QualifyingWeek");
						GetDataReaderFieldValue(dr, "ActualBirthDate", maternityLeave, "ActualBirthDate");
						GetDataReaderFieldValue(dr, "DesiredStartDate", maternityLeave, "DesiredStartDate");
						GetDataReaderFieldValue(dr, "StartDate", maternityLeave, "StartDate");
						GetDataReaderFieldValue(dr, "EndDate", maternityLeave, "EndDate");
						GetDataReaderFieldValue(dr, "PregnancyRelatedIllnessStartDate", maternityLeave, "PregnancyRelatedIllnessStartDate");
						// The average weekly earnings method, its Auto and Manual values, and
						// Notes are read with the three-argument overload, while the earlier
						// fields name their target property.
						GetDataReaderFieldValue(dr, "AverageWeeklyEarningsCalculationMethod", maternityLeave);
						GetDataReaderFieldValue(dr, "Auto_AverageWeeklyEarnings", maternityLeave);
						GetDataReaderFieldValue(dr, "ManualByEarnings_Data", maternityLeave);
						GetDataReaderFieldValue(dr, "ManualByEarnings_AverageWeeklyEarnings", maternityLeave);
						GetDataReaderFieldValue(dr, "ManualByAmount_AverageWeeklyEarnings", maternityLeave);
						GetDataReaderFieldValue(dr, "Notes", maternityLeave);
						employee.MaternityLeaves.Add(maternityLeave);
					}
				}
				dr.Close();
			}
		}
	}
}
