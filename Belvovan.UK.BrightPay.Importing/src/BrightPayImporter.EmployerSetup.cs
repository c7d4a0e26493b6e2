/*
 * Copies an employer's setup tables out of an open SQLite payroll database into lists that the
 * caller owns. Each method runs one SELECT and walks the rows with a data reader. For each row it
 * fills a new model object through GetDataReaderFieldValue and appends it, so lists are never
 * cleared and repeated calls add the rows again. Two pairs depend on call order: AE accounts must
 * be loaded before AE qualifying schemes, which attach to accounts by id, and nominal ledger
 * mappings before their items, which are dropped when no mapping matches. Hourly and daily rates
 * leave out rates of deceased employees and of employees who left before the payroll calendar
 * starts.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Importing;
using Belvovan.UK.Workings;
using PeriodType = Belvovan.UK.Workings.PeriodType;

namespace Belvovan.UK.BrightPay.Importing
{
	public partial class BrightPayImporter : IImporter
	{
		/// <summary>
		/// Reads every deduction type row with no filter and appends one DeductionType per row. The
		/// caller's list is neither cleared nor checked for entries already present.
		/// </summary>
		private static void ImportDeductionTypes(SQLiteConnection connection, List<DeductionType> deductionTypes)
		{
			using (SQLiteCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT * FROM DeductionTypes";

				using (SQLiteDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						DeductionType type = new DeductionType();
						// The source row key is stored as ImportedId, and Guid and Name give their
						// member names explicitly; the remaining calls pass only the column name.
						GetDataReaderFieldValue(reader, "Id", type, "ImportedId");
						GetDataReaderFieldValue(reader, "Guid", type, "Guid");
						GetDataReaderFieldValue(reader, "Name", type, "Name");
						GetDataReaderFieldValue(reader, "IsDeductedBeforePaye", type);
						GetDataReaderFieldValue(reader, "IsDeductedBeforeNationalInsurance", type);
						GetDataReaderFieldValue(reader, "IsDeductedBeforeEmployeePension", type);
						GetDataReaderFieldValue(reader, "IsDeductedBeforeEmployerPension", type);
						GetDataReaderFieldValue(reader, "IsDeductedBeforeCisDeduction", type);
						GetDataReaderFieldValue(reader, "CalculationMethod", type);
						GetDataReaderFieldValue(reader, "Amount", type);
						GetDataReaderFieldValue(reader, "RepetitionMethod", type);
						GetDataReaderFieldValue(reader, "IsAvailableToEmployees", type);
						GetDataReaderFieldValue(reader, "IsAvailableToSubcontractors", type);

						deductionTypes.Add(type);
					}

					reader.Close();
				}
			}
		}

		/// <summary>
		/// Appends the hourly rates that belong to no employee or to an employee still relevant to
		/// the payroll calendar. Any row whose EmployeeId is null passes the filter, whatever its
		/// SubcontractorId holds.
		/// </summary>
		private static void ImportHourlyRates(SQLiteConnection connection, List<HourlyRate> hourlyRates)
		{
			using (SQLiteCommand command = connection.CreateCommand())
			{
				// The start date is written as yyyy-MM-dd text and compared with LeaveDate as a
				// string, so the comparison orders correctly only while LeaveDate is stored in the
				// same year-month-day text form. A NULL LeaveDate keeps the employee, and
				// IsDeceased = 0 drops deceased employees whatever their leave date.
				command.CommandText = $@"SELECT * FROM HourlyRates WHERE (EmployeeId IS NULL OR EmployeeId IN (SELECT [Id] FROM [Employees] WHERE IsDeceased = 0 AND (Employees.LeaveDate IS NULL OR Employees.LeaveDate >= '{Constants.StartOfPayrollCalendar:yyyy-MM-dd}')))";

				using (SQLiteDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						HourlyRate rate = new HourlyRate();
						GetDataReaderFieldValue(reader, "Id", rate, "ImportedId");
						GetDataReaderFieldValue(reader, "Guid", rate);
						GetDataReaderFieldValue(reader, "EmployeeId", rate);
						GetDataReaderFieldValue(reader, "SubcontractorId", rate);
						GetDataReaderFieldValue(reader, "Rate", rate);
						GetDataReaderFieldValue(reader, "Description", rate);
						GetDataReaderFieldValue(reader, "IsOvertime", rate);
						GetDataReaderFieldValue(reader, "IsPayeDeducted", rate);
						GetDataReaderFieldValue(reader, "IsNationalInsuranceDeducted", rate);
						GetDataReaderFieldValue(reader, "IsEmployeePensionDeducted", rate);
						GetDataReaderFieldValue(reader, "IsEmployerPensionDeducted", rate);
						GetDataReaderFieldValue(reader, "IsCisDeductionDeducted", rate);
						GetDataReaderFieldValue(reader, "IsAccrueAnnualLeave", rate);
						GetDataReaderFieldValue(reader, "IsContributesToMinimumWageGross", rate);
						GetDataReaderFieldValue(reader, "IsAvailableToEmployees", rate);
						GetDataReaderFieldValue(reader, "IsAvailableToSubcontractors", rate);

						hourlyRates.Add(rate);
					}

					reader.Close();
				}
			}
		}

		/// <summary>
		/// Uses the same selection as ImportHourlyRates, applied to DailyRates. The columns read
		/// differ only in that no IsAccrueAnnualLeave value is taken.
		/// </summary>
		private static void ImportDailyRates(SQLiteConnection connection, List<DailyRate> dailyRates)
		{
			using (SQLiteCommand command = connection.CreateCommand())
			{
				// Identical to the hourly filter, so both rate lists cover the same employees;
				// changing one without the other would leave an employee's rates in one list but
				// not the other.
				command.CommandText = $@"SELECT * FROM DailyRates WHERE (EmployeeId IS NULL OR EmployeeId IN (SELECT [Id] FROM [Employees] WHERE IsDeceased = 0 AND (Employees.LeaveDate IS NULL OR Employees.LeaveDate >= '{Constants.StartOfPayrollCalendar:yyyy-MM-dd}')))";

				using (SQLiteDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						DailyRate rate = new DailyRate();
						GetDataReaderFieldValue(reader, "Id", rate, "ImportedId");
						GetDataReaderFieldValue(reader, "Guid", rate);
						GetDataReaderFieldValue(reader, "EmployeeId", rate);
						GetDataReaderFieldValue(reader, "SubcontractorId", rate);
						GetDataReaderFieldValue(reader, "Rate", rate);
						GetDataReaderFieldValue(reader, "Description", rate);
						GetDataReaderFieldValue(reader, "IsOvertime", rate);
						GetDataReaderFieldValue(reader, "IsPayeDeducted", rate);
						GetDataReaderFieldValue(reader, "IsNationalInsuranceDeducted", rate);
						GetDataReaderFieldValue(reader, "IsEmployeePensionDeducted", rate);
						GetDataReaderFieldValue(reader, "IsEmployerPensionDeducted", rate);
						GetDataReaderFieldValue(reader, "IsCisDeductionDeducted", rate);
						GetDataReaderFieldValue(reader, "IsContributesToMinimumWageGross", rate);
						GetDataReaderFieldValue(reader, "IsAvailableToEmployees", rate);
						GetDataReaderFieldValue(reader, "IsAvailableToSubcontractors", rate);

						dailyRates.Add(rate);
					}

					reader.Close();
				}
			}
		}

		/// <summary>
		/// Piece rates carry no employee key here and are read without any filter, keeping the row
		/// key as ImportedId.
		/// </summary>
		private static void ImportPieceRates(SQLiteConnection connection, List<PieceRate> pieceRates)
		{
			using (SQLiteCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT * FROM [PieceRates]";

				using (SQLiteDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						PieceRate rate = new PieceRate();
						GetDataReaderFieldValue(reader, "Id", rate, "ImportedId");
						GetDataReaderFieldValue(reader, "Guid", rate);
						GetDataReaderFieldValue(reader, "Name", rate);
						GetDataReaderFieldValue(reader, "Description", rate);
						GetDataReaderFieldValue(reader, "OverridingTitleForm", rate);
						GetDataReaderFieldValue(reader, "OverridingSingularForm", rate);
						GetDataReaderFieldValue(reader, "OverridingPluralForm", rate);
						GetDataReaderFieldValue(reader, "DefaultRate", rate);
						GetDataReaderFieldValue(reader, "IsAvailableToEmployees", rate);
						GetDataReaderFieldValue(reader, "IsPayeDeducted", rate);
						GetDataReaderFieldValue(reader, "IsNationalInsuranceDeducted", rate);
						GetDataReaderFieldValue(reader, "IsEmployeePensionDeducted", rate);
						GetDataReaderFieldValue(reader, "IsEmployerPensionDeducted", rate);
						GetDataReaderFieldValue(reader, "IsAvailableToSubcontractors", rate);
						GetDataReaderFieldValue(reader, "IsCisDeductionDeducted", rate);
						GetDataReaderFieldValue(reader, "IsContributesToMinimumWageGross", rate);

						pieceRates.Add(rate);
					}

					reader.Close();
				}
			}
		}

		/// <summary>
		/// Loads bank accounts with the row key kept in Id rather than ImportedId, unlike most
		/// tables in this class.
		/// </summary>
		private static void ImportBankAccounts(SQLiteConnection connection, List<BankAccount> bankAccounts)
		{
			using (SQLiteCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT * FROM [BankAccounts]";

				using (SQLiteDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						BankAccount account = new BankAccount();
						GetDataReaderFieldValue(reader, "Id", account);
						GetDataReaderFieldValue(reader, "IsPrimary", account);
						GetDataReaderFieldValue(reader, "Bank", account);
						GetDataReaderFieldValue(reader, "Branch", account);
						GetDataReaderFieldValue(reader, "SortCode", account);
						GetDataReaderFieldValue(reader, "AccountName", account);
						GetDataReaderFieldValue(reader, "AccountNumber", account);
						GetDataReaderFieldValue(reader, "Reference", account);
						GetDataReaderFieldValue(reader, "BankFileTemplateName", account);
						GetDataReaderFieldValue(reader, "UserId", account);
						GetDataReaderFieldValue(reader, "VolumeId", account);
						GetDataReaderFieldValue(reader, "BacsFileName", account);
						GetDataReaderFieldValue(reader, "BacsFileNumber", account);

						bankAccounts.Add(account);
					}

					reader.Close();
				}
			}
		}

		/// <summary>
		/// Loads pension schemes, replacing two specific stored band values with the current annual
		/// auto-enrolment qualifying earnings limits.
		/// </summary>
		private static void ImportPensionSchemes(SQLiteConnection connection, List<PensionScheme> pensionSchemes)
		{
			using (SQLiteCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT * FROM [PensionSchemes]";

				using (SQLiteDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						PensionScheme scheme = new PensionScheme();
						GetDataReaderFieldValue(reader, "Id", scheme, "ImportedId");
						GetDataReaderFieldValue(reader, "Guid", scheme);
						GetDataReaderFieldValue(reader, "Name", scheme);
						GetDataReaderFieldValue(reader, "Reference", scheme);
						GetDataReaderFieldValue(reader, "TaxReliefMethod", scheme);
						GetDataReaderFieldValue(reader, "DefaultEmployeeContributionType", scheme);
						GetDataReaderFieldValue(reader, "DefaultEmployeeContribution", scheme);
						GetDataReaderFieldValue(reader, "DefaultEmployeeAdditionalVoluntaryContributionType", scheme);
						GetDataReaderFieldValue(reader, "DefaultEmployeeAdditionalVoluntaryContribution", scheme);
						GetDataReaderFieldValue(reader, "DefaultEmployerContributionType", scheme);
						GetDataReaderFieldValue(reader, "DefaultEmployerContribution", scheme);
						GetDataReaderFieldValue(reader, "DefaultEmployerAdditionalVoluntaryContributionType", scheme);
						GetDataReaderFieldValue(reader, "DefaultEmployerAdditionalVoluntaryContribution", scheme);
						// Equals compares boxed objects, so the swap to the TwelveMonth lower
						// limit happens only when the value arrives as a decimal equal to 6240m.
						// Any other value, a null, or the same number read as another numeric type
						// passes through unchanged.
						GetDataReaderFieldValue(reader, "ContributionBandLowerLimit", scheme, x => Equals(x, 6240m) ? Constants.AutoEnrolment.QualifyingEarningsLowerLimit[PeriodType.TwelveMonth] : x);
						// The upper limit follows the same rule: only a decimal 50270m is replaced
						// by the annual upper limit, so a scheme saved with a custom band keeps
						// it.
						GetDataReaderFieldValue(reader, "ContributionBandUpperLimit", scheme, x => Equals(x, 50270m) ? Constants.AutoEnrolment.QualifyingEarningsUpperLimit[PeriodType.TwelveMonth] : x);
						GetDataReaderFieldValue(reader, "AddressLine1", scheme);
						GetDataReaderFieldValue(reader, "AddressLine2", scheme);
						GetDataReaderFieldValue(reader, "AddressLine3", scheme);
						GetDataReaderFieldValue(reader, "AddressLine4", scheme);
						GetDataReaderFieldValue(reader, "PostCode", scheme);
						GetDataReaderFieldValue(reader, "Phone", scheme);
						GetDataReaderFieldValue(reader, "PaymentMethod", scheme);
						GetDataReaderFieldValue(reader, "PaymentBankName", scheme);
						GetDataReaderFieldValue(reader, "PaymentBankBranch", scheme);
						GetDataReaderFieldValue(reader, "PaymentBankSortCode", scheme);
						GetDataReaderFieldValue(reader, "PaymentBankAccountName", scheme);
						GetDataReaderFieldValue(reader, "PaymentBankAccountNumber", scheme);
						GetDataReaderFieldValue(reader, "PaymentBankReference", scheme);

						pensionSchemes.Add(scheme);
					}

					reader.Close();
				}
			}
		}

		/// <summary>
		/// Must run before ImportAeQualifyingSchemes, because that method links each scheme to an
		/// account found in the list filled here.
		/// </summary>
		private static void ImportAeAccounts(SQLiteConnection connection, List<AeAccount> aeAccounts)
		{
			using (SQLiteCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT * FROM [AeAccounts]";

				using (SQLiteDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						AeAccount account = new AeAccount();
						// The row key stays in Id rather than ImportedId, because
						// ImportAeQualifyingSchemes matches each scheme's AeAccountId against this
						// Id.
						GetDataReaderFieldValue(reader, "Id", account);
						GetDataReaderFieldValue(reader, "Guid", account);
						GetDataReaderFieldValue(reader, "Type", account);
						GetDataReaderFieldValue(reader, "Reference", account);
						GetDataReaderFieldValue(reader, "SubmissionMethod", account);
						GetDataReaderFieldValue(reader, "ApiUserId", account);
						GetDataReaderFieldValue(reader, "EncryptedApiPassword", account);
						GetDataReaderFieldValue(reader, "EnrolmentSubmissionStatus", account);
						GetDataReaderFieldValue(reader, "IsIgnoringValidateSetupErrors", account);
						GetDataReaderFieldValue(reader, "Attributes", account);

						aeAccounts.Add(account);
					}

					reader.Close();
				}
			}
		}

		/// <summary>
		/// Loads every AE qualifying scheme into aeQualifyingSchemes. When an account matches, the
		/// scheme is also added to that account's Schemes list, so the same object can sit in both
		/// lists.
		/// </summary>
		private static void ImportAeQualifyingSchemes(SQLiteConnection connection, List<AeAccount> aeAccounts, List<AeQualifyingScheme> aeQualifyingSchemes)
		{
			using (SQLiteCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT * FROM [AeQualifyingSchemes]";

				using (SQLiteDataReader dr = command.ExecuteReader())
				{
					while (dr.Read())
					{
						AeQualifyingScheme scheme = new AeQualifyingScheme();
						// Unlike the account, the scheme keeps its key as ImportedId. The link to
						// its account is made by object reference below, not by a stored id.
						GetDataReaderFieldValue(dr, "Id", scheme, "ImportedId");
						GetDataReaderFieldValue(dr, "Guid", scheme);
						GetDataReaderFieldValue(dr, "Name", scheme);
						GetDataReaderFieldValue(dr, "Reference", scheme);
						GetDataReaderFieldValue(dr, "AeContributionLevel", scheme);
						GetDataReaderFieldValue(dr, "AeEarningsBasis", scheme);
						GetDataReaderFieldValue(dr, "Phase1EmployerContributionRate", scheme);
						GetDataReaderFieldValue(dr, "Phase1EmployeeContributionRate", scheme);
						GetDataReaderFieldValue(dr, "Phase2EmployerContributionRate", scheme);
						GetDataReaderFieldValue(dr, "Phase2EmployeeContributionRate", scheme);
						GetDataReaderFieldValue(dr, "Phase3EmployerContributionRate", scheme);
						GetDataReaderFieldValue(dr, "Phase3EmployeeContributionRate", scheme);
						// The overriding limits follow the same replace-only-on-exact-decimal rule
						// as the pension scheme bands above.
						GetDataReaderFieldValue(dr, "OverridingQualifyingEarningsLowerLimit", scheme, x => Equals(x, 6240m) ? Constants.AutoEnrolment.QualifyingEarningsLowerLimit[PeriodType.TwelveMonth] : x);
						GetDataReaderFieldValue(dr, "OverridingQualifyingEarningsUpperLimit", scheme, x => Equals(x, 50270m) ? Constants.AutoEnrolment.QualifyingEarningsUpperLimit[PeriodType.TwelveMonth] : x);
						GetDataReaderFieldValue(dr, "DefaultEmployeeContributionFixedAmount", scheme);
						GetDataReaderFieldValue(dr, "DefaultEmployerContributionFixedAmount", scheme);
						GetDataReaderFieldValue(dr, "Nest_PaymentInstructions", scheme);

						// The scheme is added before the account lookup. A scheme with no account,
						// or with an unknown account id, is still imported but left unattached.
						aeQualifyingSchemes.Add(scheme);

						// The SQLite reader returns NULL columns as DBNull, not null, so both are
						// checked before the cast. The cast to long expects the column to hold an
						// integer.
						if (dr["AeAccountId"] != null && !(dr["AeAccountId"] is DBNull))
						{
							// FirstOrDefault takes the first account with that id, so if
							// aeAccounts holds duplicate ids only the earliest gets the scheme.
							// The search is linear for every scheme row.
							AeAccount account = aeAccounts.FirstOrDefault(e => e.Id == (long)dr["AeAccountId"]);
							// The null-conditional skips a scheme whose account id has no match
							// instead of throwing.
							account?.Schemes.Add(scheme);
						}
					}

					dr.Close();
				}
			}
		}

		/// <summary>
		/// Savings schemes are read without a filter, with the row key kept as ImportedId.
		/// </summary>
		private static void ImportSavingsSchemes(SQLiteConnection connection, List<SavingsScheme> savingsSchemes)
		{
			using (SQLiteCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT * FROM [SavingsSchemes]";

				using (SQLiteDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						SavingsScheme scheme = new SavingsScheme();
						GetDataReaderFieldValue(reader, "Id", scheme, "ImportedId");
						GetDataReaderFieldValue(reader, "Guid", scheme);
						GetDataReaderFieldValue(reader, "Name", scheme);
						GetDataReaderFieldValue(reader, "DefaultEmployeeContributionType", scheme);
						GetDataReaderFieldValue(reader, "DefaultEmployeeContribution", scheme);
						GetDataReaderFieldValue(reader, "DefaultEmployerContributionType", scheme);
						GetDataReaderFieldValue(reader, "DefaultEmployerContribution", scheme);
						GetDataReaderFieldValue(reader, "IsEmployerWithdrawlNicFree", scheme);

						savingsSchemes.Add(scheme);
					}

					reader.Close();
				}
			}
		}

		/// <summary>
		/// Mappings keep their row key in Id because ImportNominalLedgerItems looks them up by that
		/// value. This method must therefore fill the same list first.
		/// </summary>
		private static void ImportNominalLedgerMappings(SQLiteConnection connection, List<NominalLedgerMapping> nominalLedgerMappings)
		{
			using (SQLiteCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT * FROM [NominalLedgerMappings]";

				using (SQLiteDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						NominalLedgerMapping mapping = new NominalLedgerMapping();
						GetDataReaderFieldValue(reader, "Id", mapping);
						GetDataReaderFieldValue(reader, "Target", mapping);
						GetDataReaderFieldValue(reader, "Name", mapping);
						GetDataReaderFieldValue(reader, "Rollup", mapping);
						GetDataReaderFieldValue(reader, "SubmissionMethod", mapping);
						GetDataReaderFieldValue(reader, "ApiCustomFieldTemplates", mapping);
						GetDataReaderFieldValue(reader, "CsvCustomFieldTemplates", mapping);
						GetDataReaderFieldValue(reader, "IsTracking", mapping);
						GetDataReaderFieldValue(reader, "TrackingCategoryName", mapping);
						GetDataReaderFieldValue(reader, "IsAgent", mapping);
						GetDataReaderFieldValue(reader, "CompanyName", mapping);
						GetDataReaderFieldValue(reader, "CompanyIdentifier", mapping);

						nominalLedgerMappings.Add(mapping);
					}

					reader.Close();
				}
			}
		}

		/// <summary>
		/// Attaches each nominal ledger item to its mapping's Items list and nowhere else, so an
		/// item whose mapping is not in the list is discarded.
		/// </summary>
		private static void ImportNominalLedgerItems(SQLiteConnection connection, List<NominalLedgerMapping> nominalLedgerMappings)
		{
			using (SQLiteCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT * FROM NominalLedgerItems";

				using (SQLiteDataReader dr = command.ExecuteReader())
				{
					while (dr.Read())
					{
						// The lambda re-reads and casts NominalLedgerMappingId for every mapping
						// it compares. Every row is expected to carry an integer there, since the
						// value is cast to long without the DBNull check used for AE accounts.
						NominalLedgerMapping mapping = nominalLedgerMappings.FirstOrDefault(e => e.Id == (long)dr["NominalLedgerMappingId"]);
						if (mapping != null)
						{
							NominalLedgerItem item = new NominalLedgerItem();
							GetDataReaderFieldValue(dr, "Id", item);
							GetDataReaderFieldValue(dr, "NominalLedgerMappingId", item);
							GetDataReaderFieldValue(dr, "Type", item);
							GetDataReaderFieldValue(dr, "ApiCode", item);
							GetDataReaderFieldValue(dr, "ApiDescription", item);
							GetDataReaderFieldValue(dr, "CsvCode", item);
							GetDataReaderFieldValue(dr, "CsvDescription", item);
							GetDataReaderFieldValue(dr, "IsVariation", item);
							GetDataReaderFieldValue(dr, "PeriodTypeId", item);
							// DepartmentId is stored as ImportedDepartmentId, keeping the source
							// database's department key under its own member.
							GetDataReaderFieldValue(dr, "DepartmentId", item, "ImportedDepartmentId");
							GetDataReaderFieldValue(dr, "IsDirector", item);
							GetDataReaderFieldValue(dr, "PeriodRateName", item);
							GetDataReaderFieldValue(dr, "DailyRateName", item);
							GetDataReaderFieldValue(dr, "HourlyRateName", item);
							GetDataReaderFieldValue(dr, "PieceRateName", item);
							GetDataReaderFieldValue(dr, "StatutoryPayName", item);
							GetDataReaderFieldValue(dr, "AdditionName", item);
							GetDataReaderFieldValue(dr, "DeductionName", item);
							GetDataReaderFieldValue(dr, "PensionSchemeName", item);
							GetDataReaderFieldValue(dr, "SavingsSchemeName", item);
							// Order is copied as read. Items are appended in the reader's row
							// order, since the query has no ORDER BY, and are not sorted by this
							// value.
							GetDataReaderFieldValue(dr, "Order", item);

							mapping.Items.Add(item);
						}
					}

					dr.Close();
				}
			}
		}
	}
}
