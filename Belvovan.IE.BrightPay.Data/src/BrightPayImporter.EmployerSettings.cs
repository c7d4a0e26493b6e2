/*
 * Reads the settings tables of a previous-year BrightPay SQLite database (Employers, PeriodTypes,
 * Departments, AdditionTypes and DeductionTypes) into the importer's model objects. Each static
 * method runs a query on the caller's open connection, walks the rows with a data reader, and
 * hands each named column plus the target object to GetDataReaderFieldValue. Collection methods
 * append one new object per row to the list they are given and never clear it; ImportEmployer
 * fills an existing Employer in place. Period types are also re-anchored so their first periods
 * line up with Constants.StartOfPayrollCalendar, using the employer profile read at the start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Net.Mail;
using System.Runtime.CompilerServices;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.Workings;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data {
	public partial class BrightPayImporter : INotifyPropertyChanged, INotifyPropertyChanging {
		/// <summary>
		/// Builds one PeriodType per PeriodTypes row, then moves its first weekly end date and its
		/// first monthly end month/year onto the new payroll calendar. Which monthly rule applies
		/// depends on the employer's profile, so Employers must be readable before this runs.
		/// </summary>
		private static void ImportPeriodTypes(SQLiteConnection connection, List<PeriodType> periodTypes) {
			// Get employer profile first so we can match the old date range (unfortunately not saved in the database)
			SQLiteCommand sqlCommand = connection.CreateCommand();
			sqlCommand.CommandText = "SELECT [Profile] FROM [Employers]";
			// SQLite returns integer columns boxed as Int64, so the value is unboxed as long,
			// narrowed to int and only then cast to the enum. Unboxing straight to int or to the
			// enum would throw. With no Employers row, ExecuteScalar gives null and this cast
			// throws.
			EmployerProfile employerProfile = (EmployerProfile)((int)(long)sqlCommand.ExecuteScalar());

			// The same command object is reused; only its text changes, after the scalar query
			// above has already finished.
			sqlCommand.CommandText = "SELECT * FROM [PeriodTypes]";
			using(SQLiteDataReader dataReader = sqlCommand.ExecuteReader()) {
				while(dataReader.Read()) {
					// A fresh object per row, so no values carry over from the previous row.
					PeriodType periodType = new PeriodType();
					GetDataReaderFieldValue(dataReader, "Id", periodType);
					GetDataReaderFieldValue(dataReader, "PeriodTypeBasis", periodType);
					GetDataReaderFieldValue(dataReader, "Name", periodType);
					GetDataReaderFieldValue(dataReader, "Length", periodType);
					// FirstWeeklyPeriodEndDate is nullable. The weekly adjustment below only runs
					// when it was read as non-null and the basis is Weekly.
					GetDataReaderFieldValue(dataReader, "FirstWeeklyPeriodEndDate", periodType);
					GetDataReaderFieldValue(dataReader, "FirstMonthlyPeriodEndDateRule", periodType);
					GetDataReaderFieldValue(dataReader, "FirstMonthlyPeriodEndDateMonth", periodType);
					GetDataReaderFieldValue(dataReader, "FirstMonthlyPeriodEndDateYear", periodType);
					// The offset rule and number read here are what GetPayDate uses below to turn
					// a period end date into its pay date.
					GetDataReaderFieldValue(dataReader, "PayDateOffsetRule", periodType);
					GetDataReaderFieldValue(dataReader, "PayDateOffsetNumber", periodType);

					// The first week process changed confused and changed by a week. This converts those.
					if (periodType.PeriodTypeBasis == PeriodTypeBasis.Weekly && periodType.FirstWeeklyPeriodEndDate != null) {

						// Trigger befoe change above or below
						DateTime currentPayDate = periodType.PayDateOffsetRule.GetPayDate(periodType.FirstWeeklyPeriodEndDate.Value, periodType.PayDateOffsetNumber);

						// Push backwards
						if (currentPayDate > Constants.StartOfPayrollCalendar) {
							// Steps back one period at a time while the earlier period would still
							// be paid on or after the calendar start. Example with a 7-day length:
							// a pay date 10 days after the start moves to 3 days after. The next
							// step would give 4 days before, so the loop stops and keeps the 3-day
							// one. The result is the earliest period paid on or after the start.
							while (true) {
								// Only a candidate; the stored date changes only if the
								// candidate's pay date passes the test below.
								DateTime newFirstWeeklyPeriodEndDate = periodType.FirstWeeklyPeriodEndDate.Value.AddDays(-periodType.LengthInDays);
								DateTime newFirstPayDate = periodType.PayDateOffsetRule.GetPayDate(newFirstWeeklyPeriodEndDate, periodType.PayDateOffsetNumber);

								// The test is strict, so a pay date falling exactly on the
								// calendar start is accepted and the loop keeps going back.
								if (newFirstPayDate < Constants.StartOfPayrollCalendar) {
									break;
								} else {
									periodType.FirstWeeklyPeriodEndDate = newFirstWeeklyPeriodEndDate;
								}
							}
						}

						// Push forwards
						else if (currentPayDate < Constants.StartOfPayrollCalendar) {

							// Moves forward one period at a time until the pay date is no longer
							// before the calendar start. Example with a 7-day length: a pay date 4
							// days before the start moves once to 3 days after, then stops. A
							// do-while is enough because this branch is only entered when the
							// first check is already before the start.
							do {
								periodType.FirstWeeklyPeriodEndDate = periodType.FirstWeeklyPeriodEndDate.Value.AddDays(periodType.LengthInDays);
							} while (periodType.PayDateOffsetRule.GetPayDate(periodType.FirstWeeklyPeriodEndDate.Value, periodType.PayDateOffsetNumber) < Constants.StartOfPayrollCalendar);
						}
					}

					// Runs for every period type, whatever its basis. For a StartOfYear profile
					// the stored month is kept and only the year moves forward by one.
					if (employerProfile == EmployerProfile.StartOfYear) {
						periodType.FirstMonthlyPeriodEndDateYear++;
					} else {
						// For other profiles the month and year are rebuilt from the calendar
						// start. Quarter is the only type set two months later, so its first end
						// falls on the third month of the new calendar.
						if (periodType.Id == PeriodTypeId.Quarter) { // Only one need to convert
							periodType.FirstMonthlyPeriodEndDateMonth = Constants.StartOfPayrollCalendar.Month + 2;
							periodType.FirstMonthlyPeriodEndDateYear = Constants.StartOfPayrollCalendar.Year;
						} else {
							// Every non-quarter type gets the calendar start's own month and year.
							periodType.FirstMonthlyPeriodEndDateMonth = Constants.StartOfPayrollCalendar.Month;
							periodType.FirstMonthlyPeriodEndDateYear = Constants.StartOfPayrollCalendar.Year;
						}
					}
					// The list keeps the reader's row order and is not checked for duplicate Ids.
					periodTypes.Add(periodType);
				}
				dataReader.Close();
			}
		}

		/// <summary>
		/// Copies the Employers row's columns onto the given employer, then calls its import hook
		/// once every field is set.
		/// </summary>
		private static void ImportEmployer(SQLiteConnection connection, Employer employer) {
			SQLiteCommand sqlCommand = connection.CreateCommand();
			sqlCommand.CommandText = "SELECT * FROM [Employers]";
			using(SQLiteDataReader dataReader = sqlCommand.ExecuteReader()) {
				// Only the first Employers row is read, matching the single-value profile query in
				// ImportPeriodTypes.
				dataReader.Read();
				GetDataReaderFieldValue(dataReader, "Guid", employer);
				GetDataReaderFieldValue(dataReader, "EncryptedPassword", employer);
				GetDataReaderFieldValue(dataReader, "Name", employer);
				GetDataReaderFieldValue(dataReader, "AddressLine1", employer);
				GetDataReaderFieldValue(dataReader, "AddressLine2", employer);
				GetDataReaderFieldValue(dataReader, "AddressLine3", employer);
				GetDataReaderFieldValue(dataReader, "AddressLine4", employer);
				GetDataReaderFieldValue(dataReader, "Eircode", employer);
				GetDataReaderFieldValue(dataReader, "Logo", employer);
				GetDataReaderFieldValue(dataReader, "LogoWidth", employer);
				GetDataReaderFieldValue(dataReader, "LogoHeight", employer);
				GetDataReaderFieldValue(dataReader, "LogoMimeType", employer);
				GetDataReaderFieldValue(dataReader, "EmployerRegistrationNumber", employer);
				GetDataReaderFieldValue(dataReader, "IsZeroPayTaxRefundWithheld", employer);
				GetDataReaderFieldValue(dataReader, "IsNotionalPayExludedFromCostToEmployer", employer);
				// PeriodTypeId links the employer to one of the entries built by
				// ImportPeriodTypes; nothing here checks that the entry exists.
				GetDataReaderFieldValue(dataReader, "PeriodTypeId", employer);
				// Enum-typed columns pass a converter lambda, because the raw value is a boxed
				// long that must be narrowed to int before the enum cast.
				GetDataReaderFieldValue(dataReader, "PaymentCalculationMethod", employer, (v) => (PaymentCalculationMethod)(int)(long)v);
				GetDataReaderFieldValue(dataReader, "PaymentMethod", employer, (v) => (PaymentMethod)(int)(long)v);
				GetDataReaderFieldValue(dataReader, "IsMondayWorked", employer);
				GetDataReaderFieldValue(dataReader, "IsTuesdayWorked", employer);
				GetDataReaderFieldValue(dataReader, "IsWednesdayWorked", employer);
				GetDataReaderFieldValue(dataReader, "IsThursdayWorked", employer);
				GetDataReaderFieldValue(dataReader, "IsFridayWorked", employer);
				GetDataReaderFieldValue(dataReader, "IsSaturdayWorked", employer);
				GetDataReaderFieldValue(dataReader, "IsSundayWorked", employer);
				// The working-day flags above and the leave settings here are read as stored, with
				// no conversion.
				GetDataReaderFieldValue(dataReader, "LeaveYearStartDay", employer);
				GetDataReaderFieldValue(dataReader, "AnnualLeaveEntitlementCalculationMethod", employer, (v) => (AnnualLeaveEntitlementCalculationMethod)(int)(long)v);
				GetDataReaderFieldValue(dataReader, "NumberOfAnnualLeaveDaysInYear", employer);
				GetDataReaderFieldValue(dataReader, "NumberOfAnnualLeaveDaysInMonth", employer);
				GetDataReaderFieldValue(dataReader, "NumberOfHoursInDay", employer);
				GetDataReaderFieldValue(dataReader, "IsAnnualLeaveCarriedOver", employer);
				GetDataReaderFieldValue(dataReader, "IsWorksNumbersGenerated", employer);
				GetDataReaderFieldValue(dataReader, "WorksNumberGenerationPrefix", employer);
				GetDataReaderFieldValue(dataReader, "WorksNumberGenerationMethod", employer);
				GetDataReaderFieldValue(dataReader, "WorksNumberGenerationMinNumber", employer);
				GetDataReaderFieldValue(dataReader, "WorksNumberGenerationMinLength", employer);
				GetDataReaderFieldValue(dataReader, "WorksNumberGenerationSuffix", employer);
				GetDataReaderFieldValue(dataReader, "ClientContactName", employer);
				GetDataReaderFieldValue(dataReader, "ClientContactPhone", employer);
				GetDataReaderFieldValue(dataReader, "ClientContactEmail", employer);
				GetDataReaderFieldValue(dataReader, "ClientContactNameAlt", employer);
				GetDataReaderFieldValue(dataReader, "ClientContactPhoneAlt", employer);
				GetDataReaderFieldValue(dataReader, "ClientContactEmailAlt", employer);
				GetDataReaderFieldValue(dataReader, "ClientLabelColour", employer);
				GetDataReaderFieldValue(dataReader, "ClientManager", employer);
				GetDataReaderFieldValue(dataReader, "ClientStatus", employer);
				GetDataReaderFieldValue(dataReader, "ClientDueDate", employer);
				GetDataReaderFieldValue(dataReader, "EncryptedClientPassword", employer);
				GetDataReaderFieldValue(dataReader, "ClientNotes", employer);
				GetDataReaderFieldValue(dataReader, "CloudId", employer);
				GetDataReaderFieldValue(dataReader, "CloudRequestSequence", employer);
				// Same long-to-int-to-enum unboxing as the other enum columns; the day and time
				// columns after it are passed through unchanged.
				GetDataReaderFieldValue(dataReader, "CloudPayslipAvailability", employer, (v) => (CloudDocumentAvailability)(int)(long)v);
				GetDataReaderFieldValue(dataReader, "CloudPayslipAvailabilityDay", employer);
				GetDataReaderFieldValue(dataReader, "CloudPayslipAvailabilityTime", employer);
				GetDataReaderFieldValue(dataReader, "CloudIsLinkReminderDisabled", employer);
				GetDataReaderFieldValue(dataReader, "PeriodPaymentDescriptionOnPayslip", employer);
				GetDataReaderFieldValue(dataReader, "DailyPaymentDescriptionOnPayslip", employer);
				GetDataReaderFieldValue(dataReader, "HourlyPaymentDescriptionOnPayslip", employer);
				GetDataReaderFieldValue(dataReader, "PiecePaymentDescriptionOnPayslip", employer);
				GetDataReaderFieldValue(dataReader, "AdditionDescriptionOnPayslip", employer);
				GetDataReaderFieldValue(dataReader, "DeductionDescriptionOnPayslip", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsPeriodEndDateIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsPeriodNumberIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsTaxWeekEndDateIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsTaxWeekNumberIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsTaxMonthEndDateIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsTaxMonthNumberIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsEmployerLogoIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsEmployerAddressIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsEmployeeMiddleNameIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsEmployeeDateOfBirthIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsEmployeeGenderIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsEmployeeAddressIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsEmployeeWorksNumberIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsEmployeeDepartmentIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsEmployeeDirectorshipIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsEmployeeStartDateIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsEmployeeLeaveDateIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsAnnualLeaveTakenIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsAnnualLeaveRemainingIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsAnnualLeaveBookedIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsNotionalPayIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsEmployerPrsiIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsEmployerYtdPrsiIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsEmployerPensionIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsEmployerYtdPensionIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsNetPayIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsPaymentMethodIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsPayDateIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsNotesIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsBrightPayLogoIncluded", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsIgnoringZeroAmounts", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsIgnoringZeroPayslips", employer);
				GetDataReaderFieldValue(dataReader, "PayslipPrintTemplate", employer);
				GetDataReaderFieldValue(dataReader, "PayslipEmailIsFirstTime", employer);
				// Rewrites the email template text by replacing one fixed literal with another
				// throughout. A null or non-string value becomes null through the `as` cast and
				// `?.`, so no exception is raised.
				GetDataReaderFieldValue(dataReader, "PayslipEmailTemplate", employer, v => (v as string)?.Replace("2025", "2026"));
				GetDataReaderFieldValue(dataReader, "PayslipEmailReplyTo", employer);
				GetDataReaderFieldValue(dataReader, "PayslipEmailCc", employer);
				GetDataReaderFieldValue(dataReader, "PayslipEmailSubject", employer);
				GetDataReaderFieldValue(dataReader, "PayslipEmailBody", employer);
				GetDataReaderFieldValue(dataReader, "PayslipExportTemplate", employer);
				GetDataReaderFieldValue(dataReader, "PayslipExportFileName", employer);
				GetDataReaderFieldValue(dataReader, "PayslipIsPasswordProtected", employer);
				GetDataReaderFieldValue(dataReader, "UserDefinedLeave1Description", employer);
				GetDataReaderFieldValue(dataReader, "UserDefinedLeave2Description", employer);
				GetDataReaderFieldValue(dataReader, "UserDefinedLeave3Description", employer);
				GetDataReaderFieldValue(dataReader, "UserDefinedLeave4Description", employer);
				GetDataReaderFieldValue(dataReader, "UserDefinedLeave5Description", employer);
				GetDataReaderFieldValue(dataReader, "UserDefinedLeave6Description", employer);
				GetDataReaderFieldValue(dataReader, "UserDefinedLeave7Description", employer);
				GetDataReaderFieldValue(dataReader, "UserDefinedLeave8Description", employer);
				GetDataReaderFieldValue(dataReader, "UserDefinedLeave9Description", employer);
				GetDataReaderFieldValue(dataReader, "PreferredCertificateThumbprint", employer);
				GetDataReaderFieldValue(dataReader, "PayrollRunReferenceSuffix", employer);
				GetDataReaderFieldValue(dataReader, "RevenueContactName", employer);
				GetDataReaderFieldValue(dataReader, "RevenueContactPhoneNumber", employer);
				GetDataReaderFieldValue(dataReader, "CsoEnterpriseNumber", employer);
				GetDataReaderFieldValue(dataReader, "CsoContactName", employer);
				GetDataReaderFieldValue(dataReader, "CsoContactPosition", employer);
				GetDataReaderFieldValue(dataReader, "CsoContactPhoneNumber", employer);
				GetDataReaderFieldValue(dataReader, "CsoContactEmailAddress", employer);
				GetDataReaderFieldValue(dataReader, "IsRevenueDotMatrix", employer);
				GetDataReaderFieldValue(dataReader, "TradeName", employer);
				GetDataReaderFieldValue(dataReader, "IsMaternityBenefitWorkingsEnabled", employer);
				GetDataReaderFieldValue(dataReader, "IsPaternityBenefitWorkingsEnabled", employer);
				GetDataReaderFieldValue(dataReader, "IsAdoptionBenefitWorkingsEnabled", employer);
				GetDataReaderFieldValue(dataReader, "IsParentsBenefitWorkingsEnabled", employer);
				GetDataReaderFieldValue(dataReader, "IsBenefitInKindWorkingsEnabled", employer);
				GetDataReaderFieldValue(dataReader, "IsPayeWorkingsEnabled", employer);
				GetDataReaderFieldValue(dataReader, "IsUscWorkingsEnabled", employer);
				GetDataReaderFieldValue(dataReader, "IsPrsiWorkingsEnabled", employer);
				// Uses the overload that names the target member explicitly; here that name
				// matches the column name.
				GetDataReaderFieldValue(dataReader, "IsAscWorkingsEnabled", employer, "IsAscWorkingsEnabled");
				GetDataReaderFieldValue(dataReader, "IsPensionsWorkingsEnabled", employer);
				GetDataReaderFieldValue(dataReader, "IsCwpsWorkingsEnabled", employer);
				GetDataReaderFieldValue(dataReader, "IsNeciWorkingsEnabled", employer);
				GetDataReaderFieldValue(dataReader, "IsSavingsSchemeWorkingsEnabled", employer);
				GetDataReaderFieldValue(dataReader, "IsLptWorkingsEnabled", employer);
				// The note and coin flags are read one per column as stored.
				GetDataReaderFieldValue(dataReader, "UseOneHundredEuroNotes", employer);
				GetDataReaderFieldValue(dataReader, "UseFiftyEuroNotes", employer);
				GetDataReaderFieldValue(dataReader, "UseTwentyEuroNotes", employer);
				GetDataReaderFieldValue(dataReader, "UseTenEuroNotes", employer);
				GetDataReaderFieldValue(dataReader, "UseFiveEuroNotes", employer);
				GetDataReaderFieldValue(dataReader, "UseTwoEuroCoins", employer);
				GetDataReaderFieldValue(dataReader, "UseOneEuroCoins", employer);
				GetDataReaderFieldValue(dataReader, "UseFiftyCentCoins", employer);
				GetDataReaderFieldValue(dataReader, "UseTwentyCentCoins", employer);
				GetDataReaderFieldValue(dataReader, "UseTenCentCoins", employer);
				GetDataReaderFieldValue(dataReader, "UseFiveCentCoins", employer);
				GetDataReaderFieldValue(dataReader, "UseTwoCentCoins", employer);
				GetDataReaderFieldValue(dataReader, "UseOneCentCoins", employer);
				GetDataReaderFieldValue(dataReader, "PeriodSummaryColumns", employer);
				// Attributes is the last column copied, so the hook below sees the complete
				// record.
				GetDataReaderFieldValue(dataReader, "Attributes", employer);
				// Called after every column has been applied and while the reader is still open.
				// Any logic in it can rely on all fields above being set.
				employer.OnImportFromBrightPayPreviousYear();
				dataReader.Close();
			}
		}

		/// <summary>
		/// Builds one Department per Departments row and appends it to the list.
		/// </summary>
		private static void ImportDepartments(SQLiteConnection connection, List<Department> departments) {
			SQLiteCommand sqlCommand = connection.CreateCommand();
			sqlCommand.CommandText = "SELECT * FROM [Departments]";
			using(SQLiteDataReader dataReader = sqlCommand.ExecuteReader()) {
				while(dataReader.Read()) {
					Department department = new Department();
					// The source row's Id goes to the ImportedId member rather than a member named
					// after the column. The source key is kept for matching rows that refer to it.
					GetDataReaderFieldValue(dataReader, "Id", department, "ImportedId");
					GetDataReaderFieldValue(dataReader, "Name", department);
					// No check for duplicate names or Ids is made before adding.
					departments.Add(department);
				}
				dataReader.Close();
			}
		}

		/// <summary>
		/// Builds one AdditionType per AdditionTypes row, with its deduction flags, repetition rule
		/// and amount.
		/// </summary>
		private static void ImportAdditionTypes(SQLiteConnection connection, List<AdditionType> additionTypes) {
			SQLiteCommand sqlCommand = connection.CreateCommand();
			sqlCommand.CommandText = "SELECT * FROM [AdditionTypes]";
			using(SQLiteDataReader dataReader = sqlCommand.ExecuteReader()) {
				while(dataReader.Read()) {
					AdditionType additionType = new AdditionType();
					// As with departments, the source Id goes to ImportedId; the Guid is copied as
					// well.
					GetDataReaderFieldValue(dataReader, "Id", additionType, "ImportedId");
					GetDataReaderFieldValue(dataReader, "Guid", additionType);
					GetDataReaderFieldValue(dataReader, "Name", additionType);
					GetDataReaderFieldValue(dataReader, "IsPayeDeducted", additionType);
					GetDataReaderFieldValue(dataReader, "IsEmployeePrsiDeducted", additionType);
					GetDataReaderFieldValue(dataReader, "IsEmployerPrsiDeducted", additionType);
					GetDataReaderFieldValue(dataReader, "IsUscDeducted", additionType);
					GetDataReaderFieldValue(dataReader, "IsAscDeducted", additionType);
					GetDataReaderFieldValue(dataReader, "IsPensionDeducted", additionType);
					// RepetitionMethod is stored as an integer and unboxed as long, then int, then
					// cast to the enum.
					GetDataReaderFieldValue(dataReader, "RepetitionMethod", additionType, (v) => (RepetitionMethod)(int)(long)v);
					GetDataReaderFieldValue(dataReader, "Amount", additionType);
					// Rows are appended in reader order.
					additionTypes.Add(additionType);
				}
				dataReader.Close();
			}
		}

		/// <summary>
		/// Builds one DeductionType per DeductionTypes row, covering the before-tax flags, amount
		/// and repetition rule.
		/// </summary>
		private static void ImportDeductionTypes(SQLiteConnection connection, List<DeductionType> deductionTypes) {
			SQLiteCommand sqlCommand = connection.CreateCommand();
			sqlCommand.CommandText = "SELECT * FROM DeductionTypes";
			using(SQLiteDataReader dataReader = sqlCommand.ExecuteReader()) {
				while(dataReader.Read()) {
					DeductionType deductionType = new DeductionType();
					// The source Id goes to ImportedId, the same mapping used for departments and
					// addition types.
					GetDataReaderFieldValue(dataReader, "Id", deductionType, "ImportedId");
					GetDataReaderFieldValue(dataReader, "Guid", deductionType);
					GetDataReaderFieldValue(dataReader, "Name", deductionType);
					GetDataReaderFieldValue(dataReader, "IsDeductedBeforePaye", deductionType);
					GetDataReaderFieldValue(dataReader, "IsDeductedBeforeEmployeePrsi", deductionType);
					GetDataReaderFieldValue(dataReader, "IsDeductedBeforeEmployerPrsi", deductionType);
					GetDataReaderFieldValue(dataReader, "IsDeductedBeforeUsc", deductionType);
					GetDataReaderFieldValue(dataReader, "IsDeductedBeforeAsc", deductionType);
					GetDataReaderFieldValue(dataReader, "IsDeductedBeforePension", deductionType);
					GetDataReaderFieldValue(dataReader, "IsDeductedBeforePension", deductionType);
					GetDataReaderFieldValue(dataReader, "IsDeductedBeforeLpt", deductionType);
					GetDataReaderFieldValue(dataReader, "Amount", deductionType);
					// Same long-to-int-to-enum conversion as in ImportAdditionTypes. Here it is
					// read after Amount, and the order of these calls has no effect because each
					// names its column.
					GetDataReaderFieldValue(dataReader, "RepetitionMethod", deductionType, (v) => (RepetitionMethod)(int)(long)v);
					// The caller's list grows by one entry per row; an empty table adds nothing.
					deductionTypes.Add(deductionType);
				}
				dataReader.Close();
			}
		}
	}
}
