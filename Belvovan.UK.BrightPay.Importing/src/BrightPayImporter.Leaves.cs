using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Belvovan.UK.BrightPay.Data;
using Constants = Belvovan.UK.Workings.Constants;

namespace Belvovan.UK.BrightPay.Importing
{
	/// <summary>
	/// The parenting leaves not read in the other partials, and the schema upgrade of an older file.
	/// </summary>
	public partial class BrightPayImporter
	{
		private void ImportPaternityLeaves(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();
			// Same three-year window and null start-date rule as for maternity leave.
			command.CommandText = $"SELECT * FROM PaternityLeaves WHERE StartDate IS NOT NULL AND StartDate >= '{Constants.StartOfPayrollCalendar.AddYears(-3):yyyy-MM-dd}'";
			using (SQLiteDataReader dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					Employee employee = employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);
					if (employee != null)
					{
						PaternityLeave paternityLeave = new PaternityLeave();
						GetDataReaderFieldValue(dr, "Id", paternityLeave, "Id");
						GetDataReaderFieldValue(dr, "StatutoryPaymentMethodId", paternityLeave);
						GetDataReaderFieldValue(dr, "ExpectedBirthDate", paternityLeave);
						GetDataReaderFieldValue(dr, "ExpectedWeekOfChildbirth", paternityLeave);
						GetDataReaderFieldValue(dr, "QualifyingWeek", paternityLeave);
						GetDataReaderFieldValue(dr, "ActualBirthDate", paternityLeave);
						GetDataReaderFieldValue(dr, "StartDate", paternityLeave);
						GetDataReaderFieldValue(dr, "EndDate", paternityLeave);
						GetDataReaderFieldValue(dr, "IsUsingCalculatedAverageWeeklyEarnings", paternityLeave);
						GetDataReaderFieldValue(dr, "AverageWeeklyEarnings", paternityLeave);
						GetDataReaderFieldValue(dr, "OverridingAverageWeeklyEarnings", paternityLeave);
						GetDataReaderFieldValue(dr, "Notes", paternityLeave);
						employee.PaternityLeaves.Add(paternityLeave);
					}
				}
				dr.Close();
			}
		}

		private void ImportPaternityLeavesForAdoption(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();
			command.CommandText = $"SELECT * FROM PaternityLeavesForAdoption WHERE StartDate IS NOT NULL AND StartDate >= '{Constants.StartOfPayrollCalendar.AddYears(-3):yyyy-MM-dd}'";
			using (SQLiteDataReader dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					Employee employee = employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);
					if (employee != null)
					{
						PaternityLeaveForAdoption paternityLeaveForAdoption = new PaternityLeaveForAdoption();
						GetDataReaderFieldValue(dr, "Id", paternityLeaveForAdoption, "Id");
						GetDataReaderFieldValue(dr, "StatutoryPaymentMethodId", paternityLeaveForAdoption);
						GetDataReaderFieldValue(dr, "MatchingDate", paternityLeaveForAdoption);
						GetDataReaderFieldValue(dr, "MatchingWeek", paternityLeaveForAdoption);
						GetDataReaderFieldValue(dr, "PlacementDate", paternityLeaveForAdoption);
						GetDataReaderFieldValue(dr, "StartDate", paternityLeaveForAdoption);
						GetDataReaderFieldValue(dr, "EndDate", paternityLeaveForAdoption);
						GetDataReaderFieldValue(dr, "IsUsingCalculatedAverageWeeklyEarnings", paternityLeaveForAdoption);
						GetDataReaderFieldValue(dr, "AverageWeeklyEarnings", paternityLeaveForAdoption);
						GetDataReaderFieldValue(dr, "OverridingAverageWeeklyEarnings", paternityLeaveForAdoption);
						GetDataReaderFieldValue(dr, "Notes", paternityLeaveForAdoption);
						employee.PaternityLeavesForAdoption.Add(paternityLeaveForAdoption);
					}
				}
				dr.Close();
			}
		}

		private void ImportAdoptionLeaves(SQLiteConnection connection, List<Employee> employees)
		{
			SQLiteCommand command = connection.CreateCommand();
			command.CommandText = $"SELECT * FROM AdoptionLeaves WHERE StartDate IS NOT NULL AND StartDate >= '{Constants.StartOfPayrollCalendar.AddYears(-3):yyyy-MM-dd}'";
			using (SQLiteDataReader dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					Employee employee = employees.FirstOrDefault(e => e.Id == (long)dr["EmployeeId"]);
					if (employee != null)
					{
						AdoptionLeave adoptionLeave = new AdoptionLeave();
						GetDataReaderFieldValue(dr, "Id", adoptionLeave, "Id");
						GetDataReaderFieldValue(dr, "StatutoryPaymentMethodId", adoptionLeave);
						GetDataReaderFieldValue(dr, "MatchingDate", adoptionLeave);
						GetDataReaderFieldValue(dr, "MatchingWeek", adoptionLeave);
						GetDataReaderFieldValue(dr, "PlacementDate", adoptionLeave);
						GetDataReaderFieldValue(dr, "StartDate", adoptionLeave);
						GetDataReaderFieldValue(dr, "EndDate", adoptionLeave);
						GetDataReaderFieldValue(dr, "IsUsingCalculatedAverageWeeklyEarnings", adoptionLeave);
						GetDataReaderFieldValue(dr, "AverageWeeklyEarnings", adoptionLeave);
						GetDataReaderFieldValue(dr, "OverridingAverageWeeklyEarnings", adoptionLeave);
						GetDataReaderFieldValue(dr, "Notes", adoptionLeave);
						employee.AdoptionLeaves.Add(adoptionLeave);
					}
				}
				dr.Close();
			}
		}

		/// <summary>
		/// The birth twin of ImportSharedParentalLeavesForAdoption: the leaves first, then their
		/// blocks, matched on the imported leave Id.
		/// </summary>
		private void ImportSharedParentalLeaves(SQLiteConnection connection, List<Employee> employees)
		{
			var command = connection.CreateCommand();
			var allSharedParentalLeaves = new List<SharedParentalLeave>();
			command.CommandText = @"SELECT * FROM SharedParentalLeaves";
			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					var employee = employees.FirstOrDefault(e => e.Id == (long) dr["EmployeeId"]);
					if (employee != null)
					{
						var sharedParentalLeave = new SharedParentalLeave();
						GetDataReaderFieldValue(dr, "Id", sharedParentalLeave);
						GetDataReaderFieldValue(dr, "IsMother", sharedParentalLeave);
						GetDataReaderFieldValue(dr, "IsBindingNoticeHeld", sharedParentalLeave);
						GetDataReaderFieldValue(dr, "ExpectedBirthDate", sharedParentalLeave);
						GetDataReaderFieldValue(dr, "ExpectedWeekOfChildbirth", sharedParentalLeave);
						GetDataReaderFieldValue(dr, "ActualBirthDate", sharedParentalLeave);
						GetDataReaderFieldValue(dr, "StatutoryMaternityPayStartDate", sharedParentalLeave);
						GetDataReaderFieldValue(dr, "StatutoryMaternityPayEndDate", sharedParentalLeave);
						GetDataReaderFieldValue(dr, "MotherReturnToWorkDate", sharedParentalLeave);
						GetDataReaderFieldValue(dr, "MotherDeathDate", sharedParentalLeave);
						GetDataReaderFieldValue(dr, "PartnerNationalInsuranceNumber", sharedParentalLeave);
						GetDataReaderFieldValue(dr, "PartnerName", sharedParentalLeave);
						GetDataReaderFieldValue(dr, "PartnerMiddleName", sharedParentalLeave);
						GetDataReaderFieldValue(dr, "PartnerSurname", sharedParentalLeave);
						GetDataReaderFieldValue(dr, "IsUsingCalculatedAverageWeeklyEarnings", sharedParentalLeave);
						GetDataReaderFieldValue(dr, "AverageWeeklyEarnings", sharedParentalLeave);
						GetDataReaderFieldValue(dr, "OverridingAverageWeeklyEarnings", sharedParentalLeave);
						employee.SharedParentalLeaves.Add(sharedParentalLeave);
						allSharedParentalLeaves.Add(sharedParentalLeave);
					}
				}
				dr.Close();
			}

			command.CommandText = @"SELECT * FROM SharedParentalLeaveBlocks";
			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					var sharedParentalLeave = allSharedParentalLeaves.FirstOrDefault(e => e.Id == (long) dr["SharedParentalLeaveId"]);
					if (sharedParentalLeave != null)
					{
						var sharedParentalLeaveBlock = new SharedParentalLeaveBlock();
						GetDataReaderFieldValue(dr, "Id", sharedParentalLeaveBlock);
						GetDataReaderFieldValue(dr, "StartDate", sharedParentalLeaveBlock);
						GetDataReaderFieldValue(dr, "EndDate", sharedParentalLeaveBlock);
						GetDataReaderFieldValue(dr, "IsPartner", sharedParentalLeaveBlock);
						sharedParentalLeave.Blocks.Add(sharedParentalLeaveBlock);
					}
				}
				dr.Close();
			}
		}

		/// <summary>
		/// Brings the temporary copy of an older file up to CurrentDatabaseVersion: each table and
		/// column of the current schema (the one new data files are created from) that the copy
		/// lacks is added, empty, so the import steps can read every file alike.
		/// </summary>
		private void UpgradeDatabase(SQLiteConnection connection)
		{
			string schema;
			using (Stream stream = typeof(Entities).Assembly.GetManifestResourceStream("BrightPay.sql"))
			using (StreamReader reader = new StreamReader(stream))
			{
				schema = reader.ReadToEnd();
			}

			using (SQLiteConnection current = new SQLiteConnection("Data Source=:memory:"))
			using (SQLiteTransaction transaction = connection.BeginTransaction())
			using (SQLiteCommand command = connection.CreateCommand())
			{
				current.Open();
				new SQLiteCommand(schema, current).ExecuteNonQuery();
				foreach (var table in GetColumns(current, null))
				{
					var existingColumns = GetColumns(connection, table.Key).FirstOrDefault().Value;
					if (existingColumns == null)
					{
						command.CommandText = (string)new SQLiteCommand($"SELECT [sql] FROM [sqlite_master] WHERE [type] = 'table' AND [name] = '{table.Key}'", current).ExecuteScalar();
						command.ExecuteNonQuery();
						continue;
					}
					foreach (var column in table.Value.Where(c => !existingColumns.Any(e => string.Equals(e.Key, c.Key, StringComparison.OrdinalIgnoreCase))))
					{
						command.CommandText = $"ALTER TABLE [{table.Key}] ADD COLUMN [{column.Key}] {column.Value}";
						command.ExecuteNonQuery();
					}
				}
				command.CommandText = "UPDATE [Employers] SET [DatabaseVersion] = @version";
				command.Parameters.AddWithValue("@version", CurrentDatabaseVersion);
				command.ExecuteNonQuery();
				transaction.Commit();
			}
		}

		/// <summary>
		/// The columns (name and declared type) of each table of the connection, or of the named table only.
		/// </summary>
		private static Dictionary<string, List<KeyValuePair<string, string>>> GetColumns(SQLiteConnection connection, string tableName)
		{
			var tables = new Dictionary<string, List<KeyValuePair<string, string>>>();
			var listCommand = new SQLiteCommand("SELECT [name] FROM [sqlite_master] WHERE [type] = 'table' AND [name] NOT LIKE 'sqlite_%' AND (@name IS NULL OR [name] = @name COLLATE NOCASE)", connection);
			listCommand.Parameters.AddWithValue("@name", tableName);
			using (var dr = listCommand.ExecuteReader())
			{
				while (dr.Read())
				{
					tables[dr.GetString(0)] = new List<KeyValuePair<string, string>>();
				}
			}
			foreach (var table in tables)
			{
				using (var dr = new SQLiteCommand($"PRAGMA table_info([{table.Key}])", connection).ExecuteReader())
				{
					while (dr.Read())
					{
						table.Value.Add(new KeyValuePair<string, string>((string)dr["name"], (string)dr["type"]));
					}
				}
			}
			return tables;
		}
	}
}
