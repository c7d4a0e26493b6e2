/*
 * Loads each employee's child records from an open SQLite payroll database and attaches them to
 * Employee objects that must already be in the list passed in. Each import runs one query and
 * reads its rows with a forward-only reader. It finds the employee whose Id equals the row's
 * EmployeeId, fills a new entity column by column through GetDataReaderFieldValue, and appends it
 * to that employee's collection. Rows with no matching employee are dropped. Leave imports keep
 * only leaves starting in the three years before StartOfPayrollCalendar or later, and benefit
 * imports prefer values from the employee's latest non-scheduled payslip over stored starting
 * values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.Data
{
	public partial class BrightPayImporter : INotifyPropertyChanged, INotifyPropertyChanging
	{
		/// <summary>
		/// Reads every EmailAddresses row with no filter. Rows whose EmployeeId is null or matches
		/// no loaded employee are skipped. If two loaded employees share an Id, the row goes to the
		/// first one in list order.
		/// </summary>
		private static void ImportEmailAddressses(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();

			command.CommandText = @"
				SELECT *
				FROM EmailAddresses";

			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					// The DBNull test runs before the unboxing cast, so null links are skipped
					// instead of throwing. FirstOrDefault scans the list linearly, so cost grows
					// with rows times employees.
					var employee = dr["EmployeeId"] is DBNull ? null : employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);

					if (employee != null)
					{
						EmailAddress emailAddress = new EmailAddress();

						GetDataReaderFieldValue(dr, "Id", emailAddress);
						GetDataReaderFieldValue(dr, "Type", emailAddress);
						GetDataReaderFieldValue(dr, "Value", emailAddress);
						GetDataReaderFieldValue(dr, "IsPrimary", emailAddress);

						// The entity is appended, not merged. Running this import twice over the
						// same employees gives each address twice, and EmailAddresses must already
						// be a non-null collection.
						employee.EmailAddresses.Add(emailAddress);
					}
				}
				dr.Close();
			}
		}

		/// <summary>
		/// Follows the same pattern and null handling as the email import, over the PhoneNumbers
		/// table with the same four columns.
		/// </summary>
		private static void ImportPhoneNumbers(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();

			command.CommandText = @"
				SELECT *
				FROM PhoneNumbers";

			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					// With an empty employees list, FirstOrDefault returns null without running
					// the lambda, so every row is skipped.
					var employee = dr["EmployeeId"] is DBNull ? null : employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);

					if (employee != null)
					{
						PhoneNumber phoneNumber = new PhoneNumber();

						GetDataReaderFieldValue(dr, "Id", phoneNumber);
						GetDataReaderFieldValue(dr, "Type", phoneNumber);
						GetDataReaderFieldValue(dr, "Value", phoneNumber);
						GetDataReaderFieldValue(dr, "IsPrimary", phoneNumber);

						// Appends to PhoneNumbers; earlier entries on the employee are kept as
						// they are.
						employee.PhoneNumbers.Add(phoneNumber);
					}
				}
				dr.Close();
			}
		}

		/// <summary>
		/// Like the email and phone imports, a null EmployeeId is checked before the cast, so such
		/// rows are skipped.
		/// </summary>
		private static void ImportEmergencyContacts(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();

			command.CommandText = @"
				SELECT *
				FROM EmergencyContacts";

			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					// The unboxing cast requires EmployeeId to be stored as an integer. A null
					// value skips the row.
					var employee = dr["EmployeeId"] is DBNull ? null : employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);

					if (employee != null)
					{
						EmergencyContact emergencyContact = new EmergencyContact();

						GetDataReaderFieldValue(dr, "Id", emergencyContact);
						GetDataReaderFieldValue(dr, "IsPrimary", emergencyContact);
						GetDataReaderFieldValue(dr, "Name", emergencyContact);
						GetDataReaderFieldValue(dr, "Relationship", emergencyContact);
						GetDataReaderFieldValue(dr, "PhoneNumber", emergencyContact);
						GetDataReaderFieldValue(dr, "MobileNumber", emergencyContact);
						GetDataReaderFieldValue(dr, "Address", emergencyContact);
						GetDataReaderFieldValue(dr, "Notes", emergencyContact);

						employee.EmergencyContacts.Add(emergencyContact);
					}
				}
				dr.Close();
			}
		}

		/// <summary>
		/// Groups raw rows by employee for later use. Each row becomes a dictionary of column name
		/// to value plus an EntityType entry holding the full name of the given type. Repeated
		/// calls for the same employee append to that employee's list instead of replacing it.
		/// </summary>
		private static void AddRepeatableEmployeeItem(Dictionary<long, List<Dictionary<string, object>>> repeatableItems, Type type, IDataRecord dr)
		{
			// Column ordinal 0 must hold the employee id as a 64-bit integer, so any query feeding
			// this method has to select EmployeeId first. A null or non-integer value there makes
			// GetInt64 throw.
			var employeeId = dr.GetInt64(0);

			if (!repeatableItems.ContainsKey(employeeId))
			{
				repeatableItems[employeeId] = new List<Dictionary<string, object>>();
			}

			// EntityType is written before the columns, so a result column with that exact name
			// would overwrite it, because indexer assignment replaces the entry.
			Dictionary<string, object> vehicle = new Dictionary<string, object>
			{
				["EntityType"] = type.FullName
			};

			// Starting at 1 leaves the employee id out of the dictionary. Values are stored as the
			// reader returns them, so a SQL NULL is kept as DBNull.Value rather than null.
			for (int index = 1; index < dr.FieldCount; index++)
			{
				vehicle[dr.GetName(index)] = dr.GetValue(index);
			}

			repeatableItems[employeeId].Add(vehicle);
		}

		/// <summary>
		/// Imports maternity leaves whose StartDate is on or after three years before
		/// StartOfPayrollCalendar. Older or undated leaves are filtered in SQL and never reach the
		/// loop.
		/// </summary>
		private static void ImportMaternityLeaves(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();

			// The cutoff is embedded as a yyyy-MM-dd text literal and compared against StartDate,
			// so ordering is right when dates are stored as ISO-8601 text. For example, a payroll
			// start of 1 March in year Y gives a cutoff of 1 March in year Y-3. AddYears maps 29
			// February to 28 February.
			command.CommandText = string.Format(@"
				SELECT *
				FROM MaternityLeaves
				WHERE StartDate IS NOT NULL AND StartDate >= '{0:yyyy-MM-dd}'", Belvovan.IE.Workings.Constants.StartOfPayrollCalendar.AddYears(-3));

			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					// Unlike the email, phone and contact imports, there is no DBNull check here,
					// so a leave row with a null EmployeeId makes the unboxing cast throw
					// InvalidCastException, as long as the list is not empty.
					var employee = employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);

					if (employee != null)
					{
						MaternityLeave maternityLeave = new MaternityLeave();

						// The Id column is passed with an explicit fourth argument "Id", unlike
						// the other imports, which pass only three arguments for Id.
						GetDataReaderFieldValue(dr, "Id", maternityLeave, "Id");
						GetDataReaderFieldValue(dr, "BirthDate", maternityLeave);
						GetDataReaderFieldValue(dr, "StartDate", maternityLeave);
						GetDataReaderFieldValue(dr, "EndDate", maternityLeave);
						GetDataReaderFieldValue(dr, "BenefitAmount", maternityLeave);
						GetDataReaderFieldValue(dr, "IsEmployerPayingBenefit", maternityLeave);
						// The converter unboxes the stored integer as long, narrows it to int and
						// casts it to the enum. A value stored as anything but a 64-bit integer
						// fails at the first cast, and the int narrowing does not check range.
						GetDataReaderFieldValue(dr, "TopUpMethod", maternityLeave, v => (TopUpMethod)(int)(long)v);
						GetDataReaderFieldValue(dr, "TopUp", maternityLeave);
						GetDataReaderFieldValue(dr, "Notes", maternityLeave);

						employee.MaternityLeaves.Add(maternityLeave);
					}
				}
				dr.Close();
			}
		}

		/// <summary>
		/// Same cutoff, columns and conversion as the maternity import, writing to PaternityLeaves.
		/// </summary>
		private static void ImportPaternityLeaves(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();

			command.CommandText = string.Format(@"
				SELECT *
				FROM PaternityLeaves
				WHERE StartDate IS NOT NULL AND StartDate >= '{0:yyyy-MM-dd}'", Belvovan.IE.Workings.Constants.StartOfPayrollCalendar.AddYears(-3));

			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					// A null EmployeeId throws here as in the maternity import.
					var employee = employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);

					if (employee != null)
					{
						PaternityLeave paternityLeave = new PaternityLeave();

						GetDataReaderFieldValue(dr, "Id", paternityLeave, "Id");
						GetDataReaderFieldValue(dr, "BirthDate", paternityLeave);
						GetDataReaderFieldValue(dr, "StartDate", paternityLeave);
						GetDataReaderFieldValue(dr, "EndDate", paternityLeave);
						GetDataReaderFieldValue(dr, "BenefitAmount", paternityLeave);
						GetDataReaderFieldValue(dr, "IsEmployerPayingBenefit", paternityLeave);
						GetDataReaderFieldValue(dr, "TopUpMethod", paternityLeave, v => (TopUpMethod)(int)(long)v);
						GetDataReaderFieldValue(dr, "TopUp", paternityLeave);
						GetDataReaderFieldValue(dr, "Notes", paternityLeave);

						employee.PaternityLeaves.Add(paternityLeave);
					}
				}
				dr.Close();
			}
		}

		/// <summary>
		/// Same as the maternity import, except the child-related date column is PlacementDate
		/// instead of BirthDate.
		/// </summary>
		private static void ImportAdoptionLeaves(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();

			command.CommandText = string.Format(@"
				SELECT *
				FROM AdoptionLeaves
				WHERE StartDate IS NOT NULL AND StartDate >= '{0:yyyy-MM-dd}'", Belvovan.IE.Workings.Constants.StartOfPayrollCalendar.AddYears(-3));

			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					var employee = employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);

					if (employee != null)
					{
						AdoptionLeave adoptionLeave = new AdoptionLeave();

						GetDataReaderFieldValue(dr, "Id", adoptionLeave, "Id");
						GetDataReaderFieldValue(dr, "PlacementDate", adoptionLeave);
						GetDataReaderFieldValue(dr, "StartDate", adoptionLeave);
						GetDataReaderFieldValue(dr, "EndDate", adoptionLeave);
						GetDataReaderFieldValue(dr, "BenefitAmount", adoptionLeave);
						GetDataReaderFieldValue(dr, "IsEmployerPayingBenefit", adoptionLeave);
						GetDataReaderFieldValue(dr, "TopUpMethod", adoptionLeave, v => (TopUpMethod)(int)(long)v);
						GetDataReaderFieldValue(dr, "TopUp", adoptionLeave);
						GetDataReaderFieldValue(dr, "Notes", adoptionLeave);

						employee.AdoptionLeaves.Add(adoptionLeave);
					}
				}
				dr.Close();
			}
		}

		/// <summary>
		/// Same query shape, cutoff and columns as the maternity import, writing to ParentsLeaves.
		/// </summary>
		private static void ImportParentsLeaves(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();

			command.CommandText = string.Format(@"
				SELECT *
				FROM ParentsLeaves
				WHERE StartDate IS NOT NULL AND StartDate >= '{0:yyyy-MM-dd}'", Belvovan.IE.Workings.Constants.StartOfPayrollCalendar.AddYears(-3));

			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					var employee = employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);

					if (employee != null)
					{
						ParentsLeave parentsLeave = new ParentsLeave();

						GetDataReaderFieldValue(dr, "Id", parentsLeave, "Id");
						GetDataReaderFieldValue(dr, "BirthDate", parentsLeave);
						GetDataReaderFieldValue(dr, "StartDate", parentsLeave);
						GetDataReaderFieldValue(dr, "EndDate", parentsLeave);
						GetDataReaderFieldValue(dr, "BenefitAmount", parentsLeave);
						GetDataReaderFieldValue(dr, "IsEmployerPayingBenefit", parentsLeave);
						GetDataReaderFieldValue(dr, "TopUpMethod", parentsLeave, v => (TopUpMethod)(int)(long)v);
						GetDataReaderFieldValue(dr, "TopUp", parentsLeave);
						GetDataReaderFieldValue(dr, "Notes", parentsLeave);

						employee.ParentsLeaves.Add(parentsLeave);
					}
				}
				dr.Close();
			}
		}

		/// <summary>
		/// Imports annual benefitable items still running at the start of the payroll calendar.
		/// This filter uses StartOfPayrollCalendar itself, with no three-year back-off, and tests
		/// EndDate instead of StartDate.
		/// </summary>
		private static void ImportAnnualBenefitableItems(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();

			// The INNER JOIN keeps only items whose employee row exists. The correlated subquery
			// picks that employee's single most recent non-scheduled payslip, ordered by period
			// end date. The LEFT JOIN attaches the benefit recorded on it, if any. IFNULL then
			// prefers that payslip's contribution and otherwise falls back to the stored starting
			// contribution, under the alias the entity reads.
			command.CommandText = string.Format(@"
				SELECT
					AnnualBenefitableItems.Id,
					AnnualBenefitableItems.EmployeeId,
					AnnualBenefitableItems.Description,
					AnnualBenefitableItems.AnnualBenefitableItemType,
					AnnualBenefitableItems.Value,
					IFNULL(AnnualBenefits.EmployeeContribution, AnnualBenefitableItems.StartingPeriodEmployeeContribution) StartingPeriodEmployeeContribution,
					AnnualBenefitableItems.StartDate,
					AnnualBenefitableItems.EndDate
				FROM AnnualBenefitableItems
				INNER JOIN Employees on AnnualBenefitableItems.EmployeeId = Employees.Id
				LEFT OUTER JOIN AnnualBenefits on AnnualBenefitableItems.Id = AnnualBenefits.AnnualBenefitableItemId 
					AND AnnualBenefits.PayslipId IN (SELECT Payslips.Id FROM Payslips INNER JOIN Periods ON Payslips.PeriodId = Periods.Id WHERE Payslips.EmployeeId = Employees.Id AND IsScheduled = 0 ORDER BY Periods.EndDate DESC LIMIT 1)
				WHERE (AnnualBenefitableItems.EndDate IS NULL OR AnnualBenefitableItems.EndDate >= '{0:yyyy-MM-dd}')", Belvovan.IE.Workings.Constants.StartOfPayrollCalendar);

			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					// The join guarantees a non-null EmployeeId for items kept by the query, but
					// the employee may still be missing from the list passed in, in which case the
					// row is dropped.
					var employee = employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);

					if (employee != null)
					{
						AnnualBenefitableItem annualBenefitableItem = new AnnualBenefitableItem();

						GetDataReaderFieldValue(dr, "Id", annualBenefitableItem);
						GetDataReaderFieldValue(dr, "Description", annualBenefitableItem);
						// Uses the same long-to-int-to-enum conversion as the leave imports.
						GetDataReaderFieldValue(dr, "AnnualBenefitableItemType", annualBenefitableItem, v => (AnnualBenefitableItemType)(int)(long)v);
						GetDataReaderFieldValue(dr, "Value", annualBenefitableItem);
						// This column is the IFNULL result, so it can be the latest payslip's
						// contribution, not the value stored on the item.
						GetDataReaderFieldValue(dr, "StartingPeriodEmployeeContribution", annualBenefitableItem);
						GetDataReaderFieldValue(dr, "StartDate", annualBenefitableItem);
						GetDataReaderFieldValue(dr, "EndDate", annualBenefitableItem);

						employee.AnnualBenefitableItems.Add(annualBenefitableItem);
					}
				}
				dr.Close();
			}
		}

		/// <summary>
		/// Imports vehicles still running at the start of the payroll calendar, carrying forward
		/// mileage and contribution from the employee's latest non-scheduled payslip.
		/// </summary>
		private static void ImportVehicles(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();

			// Both StartingPeriodKilometres and StartingPeriodEmployeeContribution come from the
			// same VehicleBenefits row when one exists for that payslip. Each falls back to the
			// vehicle's own starting value separately, only where that field is null.
			command.CommandText = string.Format(@"
				SELECT 
					Vehicles.Id,
					Vehicles.EmployeeId,
					Vehicles.Description,
					Vehicles.IsVan,
					Vehicles.OriginalMarketValue,
					Vehicles.VehicleCategory,
					Vehicles.IsReduction,
					IFNULL(VehicleBenefits.Kilometres, Vehicles.StartingPeriodKilometres) StartingPeriodKilometres,
					IFNULL(VehicleBenefits.EmployeeContribution, Vehicles.StartingPeriodEmployeeContribution) StartingPeriodEmployeeContribution,
					Vehicles.StartDate,
					Vehicles.EndDate
				FROM Vehicles
				INNER JOIN Employees on Vehicles.EmployeeId = Employees.Id
				LEFT OUTER JOIN VehicleBenefits on Vehicles.Id = VehicleBenefits.VehicleId 
					AND VehicleBenefits.PayslipId IN (SELECT Payslips.Id FROM Payslips INNER JOIN Periods ON Payslips.PeriodId = Periods.Id WHERE Payslips.EmployeeId = Employees.Id AND IsScheduled = 0 ORDER BY Periods.EndDate DESC LIMIT 1)
				WHERE (Vehicles.EndDate IS NULL OR Vehicles.EndDate >= '{0:yyyy-MM-dd}')", Belvovan.IE.Workings.Constants.StartOfPayrollCalendar);

			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					var employee = employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);

					if (employee != null)
					{
						Vehicle vehicle = new Vehicle();

						GetDataReaderFieldValue(dr, "Id", vehicle);
						GetDataReaderFieldValue(dr, "Description", vehicle);
						GetDataReaderFieldValue(dr, "IsVan", vehicle);
						GetDataReaderFieldValue(dr, "OriginalMarketValue", vehicle);
						// VehicleCategory has no converter here, unlike the enum columns
						// elsewhere, so it is passed with the plain three-argument form.
						GetDataReaderFieldValue(dr, "VehicleCategory", vehicle);
						GetDataReaderFieldValue(dr, "IsReduction", vehicle);
						GetDataReaderFieldValue(dr, "StartingPeriodKilometres", vehicle);
						GetDataReaderFieldValue(dr, "StartingPeriodEmployeeContribution", vehicle);
						GetDataReaderFieldValue(dr, "StartDate", vehicle);
						GetDataReaderFieldValue(dr, "EndDate", vehicle);

						employee.Vehicles.Add(vehicle);
					}
				}
				dr.Close();
			}
		}

		/// <summary>
		/// Imports accommodation benefits with the same latest-payslip lookup and EndDate filter as
		/// the vehicle and annual-item imports.
		/// </summary>
		private static void ImportAccommodations(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();

			command.CommandText = string.Format(@"
				SELECT
					Accommodations.Id,
					Accommodations.EmployeeId,
					Accommodations.Description,
					Accommodations.AccommodationBenefitBasis,
					Accommodations.Value,
					Accommodations.AdditionalValue,
					IFNULL(AccommodationBenefits.EmployeeContribution, Accommodations.StartingPeriodEmployeeContribution) StartingPeriodEmployeeContribution,
					Accommodations.StartDate,
					Accommodations.EndDate
				FROM Accommodations
				INNER JOIN Employees on Accommodations.EmployeeId = Employees.Id
				LEFT OUTER JOIN AccommodationBenefits on Accommodations.Id = AccommodationBenefits.AccommodationId 
					AND AccommodationBenefits.PayslipId IN (SELECT Payslips.Id FROM Payslips INNER JOIN Periods ON Payslips.PeriodId = Periods.Id WHERE Payslips.EmployeeId = Employees.Id AND IsScheduled = 0 ORDER BY Periods.EndDate DESC LIMIT 1)
				WHERE (Accommodations.EndDate IS NULL OR Accommodations.EndDate >= '{0:yyyy-MM-dd}')", Belvovan.IE.Workings.Constants.StartOfPayrollCalendar);

			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					var employee = employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);

					if (employee != null)
					{
						Accommodation accommodation = new Accommodation();

						GetDataReaderFieldValue(dr, "Id", accommodation);
						GetDataReaderFieldValue(dr, "Description", accommodation);
						// Uses the same enum conversion as the other benefit imports; a
						// non-integer stored value throws.
						GetDataReaderFieldValue(dr, "AccommodationBenefitBasis", accommodation, v => (AccommodationBenefitBasis)(int)(long)v);
						GetDataReaderFieldValue(dr, "Value", accommodation);
						GetDataReaderFieldValue(dr, "AdditionalValue", accommodation);
						GetDataReaderFieldValue(dr, "StartingPeriodEmployeeContribution", accommodation);
						GetDataReaderFieldValue(dr, "StartDate", accommodation);
						GetDataReaderFieldValue(dr, "EndDate", accommodation);

						employee.Accommodations.Add(accommodation);
					}
				}
				dr.Close();
			}
		}

		/// <summary>
		/// Imports loans still running at the start of the payroll calendar. The starting interest
		/// rate comes from the latest non-scheduled payslip's LoanBenefits row when present.
		/// </summary>
		private static void ImportLoans(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();

			// Only the interest rate goes through IFNULL; Value is always the loan's stored
			// figure.
			command.CommandText = string.Format(@"
				SELECT
					Loans.Id,
					Loans.EmployeeId,
					Loans.Description,
					Loans.IsHomeLoan,
					Loans.Value,
					IFNULL(LoanBenefits.InterestRate, Loans.StartingInterestRate) StartingInterestRate,
					Loans.StartDate,
					Loans.EndDate
				FROM Loans
				INNER JOIN Employees on Loans.EmployeeId = Employees.Id
				LEFT OUTER JOIN LoanBenefits on Loans.Id = LoanBenefits.LoanId 
					AND LoanBenefits.PayslipId IN (SELECT Payslips.Id FROM Payslips INNER JOIN Periods ON Payslips.PeriodId = Periods.Id WHERE Payslips.EmployeeId = Employees.Id AND IsScheduled = 0 ORDER BY Periods.EndDate DESC LIMIT 1)
				WHERE (Loans.EndDate IS NULL OR Loans.EndDate >= '{0:yyyy-MM-dd}')", Belvovan.IE.Workings.Constants.StartOfPayrollCalendar);

			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					var employee = employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);

					if (employee != null)
					{
						Loan loan = new Loan();

						GetDataReaderFieldValue(dr, "Id", loan);
						GetDataReaderFieldValue(dr, "Description", loan);
						GetDataReaderFieldValue(dr, "IsHomeLoan", loan);
						GetDataReaderFieldValue(dr, "Value", loan);
						GetDataReaderFieldValue(dr, "StartingInterestRate", loan);
						GetDataReaderFieldValue(dr, "StartDate", loan);
						GetDataReaderFieldValue(dr, "EndDate", loan);

						employee.Loans.Add(loan);
					}
				}
				dr.Close();
			}
		}

		/// <summary>
		/// Imports one-off benefits dated on or after StartOfPayrollCalendar. A row with a null
		/// Date fails the comparison in SQL and is excluded.
		/// </summary>
		private static void ImportOneOffBenefitableItems(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();

			// SELECT * returns every column, but only the ten named below are read into the item.
			command.CommandText = string.Format(@"SELECT * FROM OneOffBenefitableItems WHERE Date >= '{0:yyyy-MM-dd}'", Belvovan.IE.Workings.Constants.StartOfPayrollCalendar);

			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					// There is no DBNull check, so a null EmployeeId throws on the unboxing cast
					// when the list is not empty.
					var employee = employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);

					if (employee != null)
					{
						OneOffBenefitableItem item = new OneOffBenefitableItem();

						GetDataReaderFieldValue(dr, "Id", item);
						GetDataReaderFieldValue(dr, "Description", item);
						// Only the item type is converted to an enum; the submission-method column
						// is passed with no converter.
						GetDataReaderFieldValue(dr, "OneOffBenefitableItemType", item, v => (OneOffBenefitableItemType)(int)(long)v);
						GetDataReaderFieldValue(dr, "Value", item);
						GetDataReaderFieldValue(dr, "Date", item);
						GetDataReaderFieldValue(dr, "HasSmallBenefitExemption", item);
						GetDataReaderFieldValue(dr, "EmployeeContribution", item);
						GetDataReaderFieldValue(dr, "OriginalDateSubmitted", item);
						GetDataReaderFieldValue(dr, "MostRecentDateSubmitted", item);
						GetDataReaderFieldValue(dr, "MostRecentSubmissionMethod", item);

						employee.OneOffBenefitableItems.Add(item);
					}
				}
				dr.Close();
			}
		}
	}
}
