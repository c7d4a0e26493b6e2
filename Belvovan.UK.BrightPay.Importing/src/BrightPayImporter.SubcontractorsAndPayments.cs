/*
 * Loads subcontractors, their department links and the payment lines of their last closed payslips
 * from a SQLite payroll file. ImportSubcontractors builds Subcontractor objects and, for each
 * subcontractor whose latest closed payslip comes back, fills the shared payslip-record dictionary
 * keyed by subcontractor Id. The four payment importers then walk the employee and subcontractor
 * payslip dictionaries, run one query per payslip and pass each row on as a repeatable item. Their
 * subcontractor queries can only find rows once ImportSubcontractors has filled that dictionary,
 * so it has to run first.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO.Compression;
using System.Linq;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Importing;
using CustomPayment = Belvovan.UK.BrightPay.Data.CustomPayment;
using DailyPayment = Belvovan.UK.BrightPay.Data.DailyPayment;
using Department = Belvovan.UK.BrightPay.Data.Department;
using PiecePayment = Belvovan.UK.BrightPay.Data.PiecePayment;
using SubcontractorDepartmentAssociation = Belvovan.UK.BrightPay.Data.SubcontractorDepartmentAssociation;
using Subcontractor = Belvovan.UK.BrightPay.Data.Subcontractor;

namespace Belvovan.UK.BrightPay.Importing
{
	public partial class BrightPayImporter : IImporter
	{
		/// <summary>
		/// Appends one Subcontractor per distinct Id to subcontractors and adds a
		/// SubcontractorPayslipRecord to payslipRecords whenever a closed payslip is joined. It
		/// then reads department links, taking them from the payslip when a record exists and from
		/// the subcontractor otherwise. Links whose DepartmentId matches no ImportedId in
		/// departments are skipped.
		/// </summary>
		private static void ImportSubcontractors( SQLiteConnection connection, List<Subcontractor> subcontractors, Dictionary<long, SubcontractorPayslipRecord> payslipRecords, List<Department> departments )
		{
			// Records each Id the first time it is read, in read order, so duplicate joined rows
			// are dropped and the department pass visits each subcontractor once.
			var subcontractorIds = new List<long>();

			SQLiteCommand command = connection.CreateCommand();

			// The IsOpen = 0 test sits in the join rather than the WHERE so that subcontractors
			// with no closed payslip still return one row, with null payslip columns. The WHERE
			// keeps only the newest closed payslip by TaxPeriodEndDate, unless HasClosedPayslips
			// is 0. COALESCE lets payslip values win over the subcontractor's own when they are
			// not null. ToTaxPeriodNumber is 52 for TaxPeriodTypeId 1 and 12 for any other value,
			// a null type id included, since CASE NULL never matches 1.
			command.CommandText = @"
				SELECT
					Subcontractors.Id,
					Subcontractors.Guid,
					Subcontractors.Image,
					Subcontractors.TradingName,
					Subcontractors.Utr,
					Subcontractors.Type,
					Subcontractors.Name,
					Subcontractors.MiddleName,
					Subcontractors.Surname,
					Subcontractors.Nino,
					Subcontractors.CompanyName,
					Subcontractors.Crn,
					Subcontractors.PartnershipName,
					Subcontractors.PartnershipUtr,
					COALESCE(Payslips.IsVatRegistered, Subcontractors.IsVatRegistered) IsVatRegistered,
					Subcontractors.VatNumber,
					Subcontractors.TaxPaymentStatus,
					Subcontractors.VerificationNumber,
					Subcontractors.VerificationDate,
					COALESCE(Payslips.DailyRate, Subcontractors.DailyRate) DailyRate,
					COALESCE(Payslips.HourlyRate, Subcontractors.HourlyRate) HourlyRate,
					Subcontractors.WorksNumber,
					Subcontractors.AddressLine1,
					Subcontractors.AddressLine2, 
					Subcontractors.AddressLine3,
					Subcontractors.AddressLine4,
					Subcontractors.PostCode,
					COALESCE(Payslips.TaxPeriodTypeId, Subcontractors.TaxPeriodTypeId) TaxPeriodTypeId,
					1 PaymentScheduleType,
					1 FromTaxPeriodNumber,
					CASE COALESCE(Payslips.TaxPeriodTypeId, Subcontractors.TaxPeriodTypeId) WHEN 1 THEN 52 ELSE 12 END ToTaxPeriodNumber,
					COALESCE(Payslips.PaymentMethod, Subcontractors.PaymentMethod) PaymentMethod,
					COALESCE(Payslips.PaymentBankName, Subcontractors.PaymentBankName) PaymentBankName,
					COALESCE(Payslips.PaymentBankBranch, Subcontractors.PaymentBankBranch) PaymentBankBranch,
					COALESCE(Payslips.PaymentBankSortCode, Subcontractors.PaymentBankSortCode) PaymentBankSortCode,
					COALESCE(Payslips.PaymentBankAccountName, Subcontractors.PaymentBankAccountName) PaymentBankAccountName,
					COALESCE(Payslips.PaymentBankAccountNumber, Subcontractors.PaymentBankAccountNumber) PaymentBankAccountNumber,
					COALESCE(Payslips.PaymentBankReference, Subcontractors.PaymentBankReference) PaymentBankReference,
					COALESCE(Payslips.PaymentBankBacsHash, Subcontractors.PaymentBankBacsHash) PaymentBankBacsHash,
					Subcontractors.DocumentPassword,
					Subcontractors.Notes,
					Subcontractors.CloudIsSelfServiceEnabled,
					Payslips.Id PayslipId,
					Payslips.TaxPeriodEndDate PeriodEndDate,
					Payslips.IsCostOfMaterialsAddedToBasicPay,
					Payslips.IsVatAddedToBasicPay
				FROM Subcontractors
					LEFT OUTER JOIN SubcontractorPayslips AS Payslips ON Subcontractors.Id = Payslips.SubcontractorId AND IsOpen = 0
				WHERE
					(Subcontractors.HasClosedPayslips = 0 OR Payslips.Id IN (SELECT SubcontractorPayslips.Id FROM SubcontractorPayslips WHERE SubcontractorPayslips.SubcontractorId = Subcontractors.Id AND IsOpen = 0 ORDER BY SubcontractorPayslips.TaxPeriodEndDate DESC LIMIT 1))";

			using ( SQLiteDataReader reader = command.ExecuteReader() )
			{
				while ( reader.Read() )
				{
					// The same Id can come back more than once, for example when HasClosedPayslips
					// is 0 but closed payslips exist, so only the first row per Id is kept.
					var id = (long) reader["Id"];

					if ( !subcontractorIds.Contains( id ) )
					{
						subcontractorIds.Add( id );

						var subcontractor = new Subcontractor();

						// Each call passes the reader column name; the COALESCE aliases above mean
						// payslip values feed the rate, tax period and bank fields.
						GetDataReaderFieldValue( reader, "Id", subcontractor );
						GetDataReaderFieldValue( reader, "Guid", subcontractor );
						GetDataReaderFieldValue( reader, "Image", subcontractor );
						GetDataReaderFieldValue( reader, "TradingName", subcontractor );
						GetDataReaderFieldValue( reader, "Utr", subcontractor );
						GetDataReaderFieldValue( reader, "Type", subcontractor );
						GetDataReaderFieldValue( reader, "Name", subcontractor );
						GetDataReaderFieldValue( reader, "MiddleName", subcontractor );
						GetDataReaderFieldValue( reader, "Surname", subcontractor );
						GetDataReaderFieldValue( reader, "Nino", subcontractor );
						GetDataReaderFieldValue( reader, "CompanyName", subcontractor );
						GetDataReaderFieldValue( reader, "Crn", subcontractor );
						GetDataReaderFieldValue( reader, "PartnershipName", subcontractor );
						GetDataReaderFieldValue( reader, "PartnershipUtr", subcontractor );
						GetDataReaderFieldValue( reader, "IsVatRegistered", subcontractor );
						GetDataReaderFieldValue( reader, "VatNumber", subcontractor );
						GetDataReaderFieldValue( reader, "TaxPaymentStatus", subcontractor );
						GetDataReaderFieldValue( reader, "VerificationNumber", subcontractor );
						GetDataReaderFieldValue( reader, "VerificationDate", subcontractor );
						GetDataReaderFieldValue( reader, "DailyRate", subcontractor );
						GetDataReaderFieldValue( reader, "HourlyRate", subcontractor );
						GetDataReaderFieldValue( reader, "WorksNumber", subcontractor );
						GetDataReaderFieldValue( reader, "AddressLine1", subcontractor );
						GetDataReaderFieldValue( reader, "AddressLine2", subcontractor );
						GetDataReaderFieldValue( reader, "AddressLine3", subcontractor );
						GetDataReaderFieldValue( reader, "AddressLine4", subcontractor );
						GetDataReaderFieldValue( reader, "PostCode", subcontractor );
						GetDataReaderFieldValue( reader, "TaxPeriodTypeId", subcontractor );
						GetDataReaderFieldValue( reader, "PaymentScheduleType", subcontractor );
						GetDataReaderFieldValue( reader, "FromTaxPeriodNumber", subcontractor );
						GetDataReaderFieldValue( reader, "ToTaxPeriodNumber", subcontractor );
						GetDataReaderFieldValue( reader, "PaymentMethod", subcontractor );
						GetDataReaderFieldValue( reader, "PaymentBankName", subcontractor );
						GetDataReaderFieldValue( reader, "PaymentBankBranch", subcontractor );
						GetDataReaderFieldValue( reader, "PaymentBankSortCode", subcontractor );
						GetDataReaderFieldValue( reader, "PaymentBankAccountName", subcontractor );
						GetDataReaderFieldValue( reader, "PaymentBankAccountNumber", subcontractor );
						GetDataReaderFieldValue( reader, "PaymentBankReference", subcontractor );
						GetDataReaderFieldValue( reader, "PaymentBankBacsHash", subcontractor );
						GetDataReaderFieldValue( reader, "DocumentPassword", subcontractor );
						GetDataReaderFieldValue( reader, "Notes", subcontractor );
						GetDataReaderFieldValue( reader, "CloudIsSelfServiceEnabled", subcontractor );

						subcontractors.Add( subcontractor );

						// A null PayslipId means the left join found no closed payslip; such a
						// subcontractor gets no payslip record and later reads its departments
						// from the subcontractor-level table.
						if ( reader["PayslipId"] != null && !( reader["PayslipId"] is DBNull ) )
						{
							// The flags are true only when the stored value converts to exactly 1,
							// so 0 or 2 both give false.
							var payslipRecord = new SubcontractorPayslipRecord( (long) reader["PayslipId"], (DateTime) reader["PeriodEndDate"] )
							{
								IsCostOfMaterialsAddedToBasicPay = System.Convert.ToInt32( reader["IsCostOfMaterialsAddedToBasicPay"] ) == 1,
								IsVatAddedToBasicPay = System.Convert.ToInt32( reader["IsVatAddedToBasicPay"] ) == 1
							};

							// Keyed by subcontractor Id, not payslip Id; later lookups and the
							// payment importers rely on this key, with the payslip Id held inside
							// the record.
							payslipRecords[(long) reader["Id"]] = payslipRecord;
						}
					}
				}
				reader.Close();
			}

			// Runs after the main reader is closed, so each department query gets its own reader
			// on the connection.
			foreach ( long subcontractorId in subcontractorIds )
			{
				Subcontractor subcontractor = subcontractors.FirstOrDefault( e => e.Id == subcontractorId );

				if ( subcontractor != null )
				{
					// Checks the dictionary as a whole, so an entry the caller added before this
					// call also makes the payslip associations table be used.
					bool returningPayslip = payslipRecords.ContainsKey( subcontractorId );

					command = connection.CreateCommand();

					command.CommandText = returningPayslip 
						? "SELECT * FROM SubcontractorPayslipDepartmentAssociations WHERE SubcontractorPayslipId = @id"
						: "SELECT * FROM SubcontractorDepartmentAssociations WHERE SubcontractorId = @id";
					// With a payslip record the parameter is the payslip Id, otherwise the
					// subcontractor Id, matching the column filtered in the chosen query.
					command.Parameters.AddWithValue( "@id", returningPayslip ? payslipRecords[subcontractorId].Id : subcontractorId );

					using ( SQLiteDataReader dr = command.ExecuteReader() )
					{
						while ( dr.Read() )
						{
							// Matches on ImportedId, the source-database Id of the department, so
							// departments must already be imported before this runs.
							Department department = departments.FirstOrDefault( e => e.ImportedId == (long) dr["DepartmentId"] );

							if ( department != null )
							{
								var departmentAssociation = new SubcontractorDepartmentAssociation();

								// Only Weighting and IsPrimary are copied; the Department
								// reference comes from the in-memory list, not from the row.
								GetDataReaderFieldValue( dr, "Weighting", departmentAssociation, "Weighting" );
								GetDataReaderFieldValue( dr, "IsPrimary", departmentAssociation, "IsPrimary" );

								departmentAssociation.Department = department;

								subcontractor.DepartmentAssociations.Add( departmentAssociation );
							}
						}
						dr.Close();
					}
				}
			}
		}

		/// <summary>
		/// Collects period payment rows for employee payslips into repeatableEmployeeItems and for
		/// subcontractor payslips into repeatableSubcontractorItems. The two passes query the same
		/// table with different filter columns and column sets.
		/// </summary>
		private static void ImportPeriodPayments( SQLiteConnection connection, Dictionary<long, PayslipRecord> payslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableEmployeeItems, Dictionary<long, SubcontractorPayslipRecord> subcontractorPayslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableSubcontractorItems )
		{
			// One command is reused for every payslip; only its text and parameter change between
			// passes.
			SQLiteCommand command = connection.CreateCommand();

			if ( payslipRecords.Any() )
			{
				foreach ( var pair in payslipRecords )
				{
					// The dictionary key is formatted into the select list as a constant first
					// column, so each row carries the key it was fetched for, e.g. key 42 gives
					// SELECT 42, .... The CASE zeroes Amount when IsZeroisedWhenRepeated is set:
					// an amount of 150 with flag 0 stays 150, with flag 1 becomes 0. A null flag
					// also gives 0, because NULL = 0 is not true.
					command.CommandText = string.Format( @"SELECT {0}, CASE WHEN IsZeroisedWhenRepeated = 0 THEN [Amount] ELSE 0 END [Amount], [IsPayeDeducted], [IsNationalInsuranceDeducted], [IsEmployeePensionDeducted], [IsEmployerPensionDeducted], [IsVisibleOnPayslip], [DescriptionOnPayslip], [IsContributesToMinimumWageGross], [IsZeroisedWhenRepeated], [ReverseCalculationTarget], [TargetAmount], [IsTargetAmountPersistent], [Order] FROM PeriodPayments WHERE PayslipId = @payslipId;", pair.Key );
					// Clearing is needed because the command is reused; otherwise a further
					// @payslipId parameter would build up on every pass.
					command.Parameters.Clear();
					command.Parameters.AddWithValue( "@payslipId", pair.Value.Id );

					using ( SQLiteDataReader reader = command.ExecuteReader() )
					{
						while ( reader.Read() )
						{
							// The row is handed over while the reader is still on it, and the
							// reader is disposed before the next payslip's text is set.
							AddRepeatableEmployeeItem( repeatableEmployeeItems, typeof ( PeriodPayment ), reader );
						}
					}
				}
			}

			// Subcontractor rows are filtered on SubcontractorPayslipId. pair.Key is the
			// subcontractor Id, as stored by ImportSubcontractors, and pair.Value.Id is the
			// payslip Id.
			if ( subcontractorPayslipRecords.Any() )
			{

				foreach ( var pair in subcontractorPayslipRecords )
				{
					// Only the key, the deduction flag, the zeroise flag and Order are read here;
					// no Amount column is selected for subcontractor period payments.
					command.CommandText = string.Format( @"SELECT {0}, [IsCisDeductionDeducted], [IsZeroisedWhenRepeated], [Order] FROM PeriodPayments WHERE SubcontractorPayslipId = @payslipId;", pair.Key );
					command.Parameters.Clear();
					command.Parameters.AddWithValue( "@payslipId", pair.Value.Id );

					using ( SQLiteDataReader reader = command.ExecuteReader() )
					{
						while ( reader.Read() )
						{
							AddRepeatableSubcontractorItem( repeatableSubcontractorItems, typeof ( PeriodPayment ), reader );
						}
					}
				}
			}
		}

		/// <summary>
		/// Same two-pass pattern as the period payments, over DailyPayments, tagging rows with
		/// typeof(DailyPayment).
		/// </summary>
		private static void ImportDailyPayments( SQLiteConnection connection, Dictionary<long, PayslipRecord> payslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableEmployeeItems, Dictionary<long, SubcontractorPayslipRecord> subcontractorPayslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableSubcontractorItems )
		{
			SQLiteCommand command = connection.CreateCommand();
			
			if ( payslipRecords.Any() )
			{
				foreach ( var pair in payslipRecords )
				{
					// Days is zeroed when IsZeroisedWhenRepeated is set, e.g. 5 days with flag 1
					// becomes 0, while Amount is read unchanged.
					command.CommandText = string.Format( @"SELECT {0}, [IsUsingWorkingDays], CASE WHEN IsZeroisedWhenRepeated = 0 THEN [Days] ELSE 0 END [Days], [IsUsingStandardRate], [DailyRateId], [Multiplier], [CustomRate], [CustomDescription], [CustomIsOvertime], [Amount], [IsPayeDeducted], [IsNationalInsuranceDeducted], [IsEmployeePensionDeducted], [IsEmployerPensionDeducted], [IsVisibleOnPayslip], [DescriptionOnPayslip], [IsContributesToMinimumWageGross], [IsZeroisedWhenRepeated], [Order] FROM DailyPayments WHERE PayslipId = @payslipId;", pair.Key );
					command.Parameters.Clear();
					command.Parameters.AddWithValue( "@payslipId", pair.Value.Id );

					using ( SQLiteDataReader reader = command.ExecuteReader() )
					{
						while ( reader.Read() )
						{
							AddRepeatableEmployeeItem( repeatableEmployeeItems, typeof ( DailyPayment ), reader );
						}
					}
				}
			}

			if ( subcontractorPayslipRecords.Any() )
			{

				foreach ( var pair in subcontractorPayslipRecords )
				{
					// The subcontractor pass selects neither Days nor Amount, only rate settings,
					// flags and Order.
					command.CommandText = string.Format( @"SELECT {0}, [IsUsingStandardRate], [DailyRateId], [Multiplier], [CustomRate], [CustomDescription], [CustomIsOvertime], [IsCisDeductionDeducted], [IsZeroisedWhenRepeated], [Order] FROM DailyPayments WHERE SubcontractorPayslipId = @payslipId;", pair.Key );
					command.Parameters.Clear();
					command.Parameters.AddWithValue( "@payslipId", pair.Value.Id );

					using ( SQLiteDataReader reader = command.ExecuteReader() )
					{
						while ( reader.Read() )
						{
							AddRepeatableSubcontractorItem( repeatableSubcontractorItems, typeof ( DailyPayment ), reader );
						}
					}
				}
			}
		}

		/// <summary>
		/// Same two-pass pattern over PiecePayments, tagging rows with typeof(PiecePayment).
		/// </summary>
		private static void ImportPiecePayments( SQLiteConnection connection, Dictionary<long, PayslipRecord> payslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableEmployeeItems, Dictionary<long, SubcontractorPayslipRecord> subcontractorPayslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableSubcontractorItems )
		{
			SQLiteCommand command = connection.CreateCommand();
		
			if ( payslipRecords.Any() )
			{
				foreach ( var pair in payslipRecords )
				{
					// Units is zeroed when IsZeroisedWhenRepeated is set, e.g. 200 units with flag
					// 1 become 0; Rate and Amount pass through unchanged.
					command.CommandText = string.Format( @"SELECT {0}, [PieceRateId], CASE WHEN IsZeroisedWhenRepeated = 0 THEN [Units] ELSE 0 END [Units], [Rate], [Amount], [IsPayeDeducted], [IsNationalInsuranceDeducted], [IsEmployeePensionDeducted], [IsEmployerPensionDeducted], [IsVisibleOnPayslip], [DescriptionOnPayslip], [IsContributesToMinimumWageGross], [IsZeroisedWhenRepeated], [Order] FROM PiecePayments WHERE PayslipId = @payslipId;", pair.Key );
					command.Parameters.Clear();
					command.Parameters.AddWithValue( "@payslipId", pair.Value.Id );

					using ( SQLiteDataReader reader = command.ExecuteReader() )
					{
						while ( reader.Read() )
						{
							AddRepeatableEmployeeItem( repeatableEmployeeItems, typeof ( PiecePayment ), reader );
						}
					}
				}
			}

			if ( subcontractorPayslipRecords.Any() )
			{
				foreach ( var pair in subcontractorPayslipRecords )
				{
					// For subcontractors Rate and Amount are read but Units is not selected.
					command.CommandText = string.Format( @"SELECT {0}, [PieceRateId], [Rate], [Amount], [IsCisDeductionDeducted], [IsZeroisedWhenRepeated], [Order] FROM PiecePayments WHERE SubcontractorPayslipId = @payslipId;", pair.Key );
					command.Parameters.Clear();
					command.Parameters.AddWithValue( "@payslipId", pair.Value.Id );

					using ( SQLiteDataReader reader = command.ExecuteReader() )
					{
						while ( reader.Read() )
						{
							AddRepeatableSubcontractorItem( repeatableSubcontractorItems, typeof ( PiecePayment ), reader );
						}
					}
				}
			}
		}

		/// <summary>
		/// Same two-pass pattern over HourlyPayments, tagging rows with typeof(HourlyPayment).
		/// </summary>
		private static void ImportHourlyPayments( SQLiteConnection connection, Dictionary<long, PayslipRecord> payslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableEmployeeItems, Dictionary<long, SubcontractorPayslipRecord> subcontractorPayslipRecords, Dictionary<long, List<Dictionary<string, object>>> repeatableSubcontractorItems )
		{
			SQLiteCommand command = connection.CreateCommand();

			if ( payslipRecords.Any() )
			{
				foreach ( var pair in payslipRecords )
				{
					// Hours is zeroed when IsZeroisedWhenRepeated is set, e.g. 37.5 hours with
					// flag 1 become 0. This employee query is the only one here that also reads
					// IsAccrueAnnualLeave.
					command.CommandText = string.Format( @"SELECT {0}, CASE WHEN IsZeroisedWhenRepeated = 0 THEN [Hours] ELSE 0 END [Hours], [IsUsingStandardRate], [HourlyRateId], [Multiplier], [CustomRate], [CustomDescription], [CustomIsOvertime], [Amount], [IsPayeDeducted], [IsNationalInsuranceDeducted], [IsEmployeePensionDeducted], [IsEmployerPensionDeducted], [IsVisibleOnPayslip], [DescriptionOnPayslip], [IsAccrueAnnualLeave], [IsContributesToMinimumWageGross], [IsZeroisedWhenRepeated], [Order] FROM HourlyPayments WHERE PayslipId = @payslipId;", pair.Key );
					command.Parameters.Clear();
					command.Parameters.AddWithValue( "@payslipId", pair.Value.Id );

					using ( SQLiteDataReader reader = command.ExecuteReader() )
					{
						while ( reader.Read() )
						{
							AddRepeatableEmployeeItem( repeatableEmployeeItems, typeof ( HourlyPayment ), reader );
						}
					}
				}
			}

			if ( subcontractorPayslipRecords.Any() )
			{
				foreach ( var pair in subcontractorPayslipRecords )
				{
					// The subcontractor pass selects neither Hours nor Amount, only the rate
					// settings, CIS deduction flag, zeroise flag and Order.
					command.CommandText = string.Format( @"SELECT {0}, [IsUsingStandardRate], [HourlyRateId], [Multiplier], [CustomRate], [CustomDescription], [CustomIsOvertime], [IsCisDeductionDeducted], [IsZeroisedWhenRepeated], [Order] FROM HourlyPayments WHERE SubcontractorPayslipId = @payslipId;", pair.Key );
					command.Parameters.Clear();
					command.Parameters.AddWithValue( "@payslipId", pair.Value.Id );

					using ( SQLiteDataReader reader = command.ExecuteReader() )
					{
						while ( reader.Read() )
						{
							AddRepeatableSubcontractorItem( repeatableSubcontractorItems, typeof ( HourlyPayment ), reader );
						}
					}
				}
			}
		}
	}
}
