/*
 * Holds fixed payroll reference data for a single payroll year and two helpers that map a date to
 * its week or month number within that year. GetHmrcWeekNumber and GetHmrcMonthNumber both accept
 * only dates in the half-open range from StartOfPayrollCalendar up to
 * StartOfFollowingPayrollCalendar, and throw otherwise. The nested static classes group tax bands,
 * National Insurance limits and rates, student loan, statutory pay, attachment order, annual leave
 * and RTI values. Tables held in dictionaries are filled by each nested class's static
 * constructor, which the runtime runs before that class's first static member is used, so callers
 * need no set-up call.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;


namespace Belvovan.UK.ValdeRia.Data
{

	/// <summary>
	/// Has only static members, so callers use it as Constants.X or Constants.Tax.X and never need
	/// an instance.
	/// </summary>
	public class Constants
	{

		/// <summary>
		/// Inclusive lower bound of the accepted date range; both number helpers compare against it
		/// and count weeks or months from it.
		/// </summary>
		public static readonly DateTime StartOfPayrollCalendar = new DateTime(2013, 04, 06);
		/// <summary>
		/// Exclusive upper bound, exactly one year after StartOfPayrollCalendar; a date at midnight
		/// on this day is rejected, while any time on the day before is accepted because DateTime
		/// comparison includes the time of day.
		/// </summary>
		public static readonly DateTime StartOfFollowingPayrollCalendar = new DateTime(2014, 04, 06);

		public const string PreviousDataFileExtension = "bpuk12";

		public const string DataFileExtension = "bpuk13";

		/// <summary>
		/// NameOfPayrollCalendar is put into the exception text of both number helpers, so it
		/// should name the same year as the two start dates.
		/// </summary>
		public const string NameOfPreviousPayrollCalendar = "2012/13";
		public const string NameOfPayrollCalendar = "2013/14";

		/// <summary>
		/// Whole-currency and hundredth symbols kept as strings so they can be concatenated with
		/// formatted amounts.
		/// </summary>
		public const string CurrencySymbol = "£";
		public const string CurrencyHundredthSymbol = "p";



		/// <summary>
		/// Gets the HMRC week number from the date. For example on
		///  2013/04/14 the HRMC week number is two
		/// </summary>
		/// <param name="dateTime">The date for which to return the HMRC week
		///  number.
		///  </param>
		/// <returns>The HMRC week number for the given date, between one and 53
		///  inclusive.</returns>
		/// <exception cref="Exception">If the date is not in
		///  the accounting year.</exception>
		public static int GetHmrcWeekNumber(DateTime dateTime)
		{
			// Rejects dates outside the half-open year range before the loop, which is what keeps
			// the loop's result within one to 53.
			if (dateTime < StartOfPayrollCalendar || 
				dateTime >= StartOfFollowingPayrollCalendar)
				throw new Exception(String.Format(
					"{0} is not in {1} yax year.",
					dateTime.ToString("yyyy-MM-dd"),
					NameOfPayrollCalendar));


			// The following method always yields the right answer,
			//   but is inefficient for repeated execution with increasing dates.

			int weekNumber = 1;
			// Week one ends at the start date plus seven days; each later week boundary is a
			// further seven days on, so every week is a fixed seven-day block from the start date
			// and not a calendar week.
			DateTime nextWeekStarts = StartOfPayrollCalendar.AddDays(7);

			// Walks boundaries forward until the date falls before one. Trace for 2013-04-14: the
			// first boundary is 2013-04-13, the date is not before it, so weekNumber becomes 2 and
			// the boundary 2013-04-20; the date is before that, so 2 is returned.
			do
			{
				// Strict less-than puts a date landing exactly on a boundary into the following
				// week, so 2013-04-13 is week two, not week one.
				if (dateTime < nextWeekStarts)
					return weekNumber;

				// For the last accepted date, 2014-04-05, 364 days after the start, the week 52
				// boundary equals the start plus 364 days, so the loop reaches week 53, whose
				// boundary is the start plus 371 days, and returns 53.
				weekNumber++;
				nextWeekStarts = nextWeekStarts.AddDays(7);

			} while (weekNumber <= 53);

			// We should never get here.
			return weekNumber;
		}

		/// <summary>
		/// Gets the HMRC month number from the date. For example on
		///  2013/04/14 the HRMC month number is one
		/// </summary>
		/// <param name="dateTime">The date for which to return the HMRC month
		///  number.
		///  </param>
		/// <returns>The HMRC month number for the given date, between one and
		///  twelve inclusive.</returns>
		/// <exception cref="Exception">If the date is not in
		///  the accounting year.</exception>
		public static int GetHmrcMonthNumber(DateTime dateTime)
		{
			// Same range check as the week helper, so both helpers accept exactly the same dates.
			if (dateTime < StartOfPayrollCalendar ||
				dateTime >= StartOfFollowingPayrollCalendar)
				throw new Exception(String.Format(
					"{0} is not in {1} yax year.",
					dateTime.ToString("yyyy-MM-dd"),
					NameOfPayrollCalendar));


			// The following method always yields the right answer,
			//   but is inefficient for repeated execution with increasing dates.

			int monthNumber = 1;
			// AddMonths keeps the day of month when it exists; day six exists in every month, so
			// each boundary falls on the sixth and no month is shortened by clamping.
			DateTime nextMonthStarts = StartOfPayrollCalendar.AddMonths(1);

			// Trace for 2014-01-10: the boundaries run 2013-05-06, 2013-06-06 and so on; the date
			// is on or after 2014-01-06, the start plus nine months, and before 2014-02-06, the
			// start plus ten months, so monthNumber reaches 10 and that is returned.
			do
			{
				// Strict less-than, as in the week helper, so a date on the sixth begins a new
				// month; 2013-05-06 is month two, and the last accepted date, 2014-04-05, is
				// before the start plus twelve months and so is month twelve.
				if (dateTime < nextMonthStarts)
					return monthNumber;

				monthNumber++;
				nextMonthStarts = nextMonthStarts.AddMonths(1);

			} while (monthNumber <= 12);

			// We should never get here.
			return monthNumber;
		}



		#region Nested types

		/// <summary>
		/// Tax values: the emergency codes, the uplift used by UpgradeTaxCode, and banded rate
		/// tables keyed by TaxBandType.
		/// </summary>
		public static class Tax
		{
			public static readonly decimal OverridingRegulatoryLimit = 0.5M;

			// 944L for tax year 2013-14.
			public const string	PreviousEmergencyTaxCode = "810L";
			/// <summary>
			/// EmergencyTaxCode equals PreviousEmergencyTaxCode passed through UpgradeTaxCode: 810
			/// plus TaxCodeUplift 134 gives 944, with the L kept, so changing the uplift without
			/// changing both codes breaks that match.
			/// </summary>
			public const string	EmergencyTaxCode = "944L";
			/// <summary>
			/// Added to the numeric part of a previous code by UpgradeTaxCode; it is an int, so the
			/// addition is done in integer arithmetic before the suffix is appended.
			/// </summary>
			public const int TaxCodeUplift = 134;

			/// <summary>
			/// Each array lists bands in ascending order, and each band's UpperLimit equals the
			/// next band's LowerLimit, so the bands cover every value from zero upward without gaps
			/// or overlaps. The field is public and not readonly, so other code can replace it.
			/// </summary>
			public static Dictionary<TaxBandType, TaxBand[]> Bands;

			// The indices into the Bands[taxBandType] array.
			public static Dictionary<TaxBandType, int> BasicRateIndices;

			/// <summary>
			/// Fills Bands and BasicRateIndices once, before first use of any static member of Tax.
			/// </summary>
			static Tax()
			{
				Bands = new Dictionary<TaxBandType, TaxBand[]>();

				// Three contiguous bands: 0 to 32010 at 0.2, 32010 to 150000 at 0.4, and 150000
				// upward at 0.45; decimal.MaxValue stands in for an open upper limit, so no amount
				// falls beyond the last band.
				Bands[TaxBandType.Standard] = new TaxBand[] {
					new TaxBand
					{ LowerLimit = 0, UpperLimit = 32010, Rate = 0.2M },
					new TaxBand
					{ LowerLimit = 32010, UpperLimit = 150000, Rate = 0.4M },
					new TaxBand
					{ LowerLimit = 150000, UpperLimit = decimal.MaxValue, Rate = 0.45M }
				};

				// Same limits and rates as the Standard table, but built as a separate array with
				// separate TaxBand objects, so editing one table's bands leaves the other
				// unchanged.
				Bands[TaxBandType.ScottishVariableRate] = new TaxBand[] {
					new TaxBand
					{ LowerLimit = 0, UpperLimit = 32010, Rate = 0.2M },
					new TaxBand
					{ LowerLimit = 32010, UpperLimit = 150000, Rate = 0.4M },
					new TaxBand
					{ LowerLimit = 150000, UpperLimit = decimal.MaxValue, Rate = 0.45M }
				};

				// Index zero in both entries points at the 0.2 band of the matching Bands array;
				// if a band is inserted before it, these indices must move with it.
				BasicRateIndices = new Dictionary<TaxBandType, int>();

				BasicRateIndices[TaxBandType.Standard] = 0;

				BasicRateIndices[TaxBandType.ScottishVariableRate] = 0;
			}




			/// <summary>
			/// Upgrades old tax codes to new four figure tax codes.
			/// </summary>
			/// <param name="previousTaxCode">The tax used last year.</param>
			/// <returns>The replacement new four figure code.</returns>
			public static string UpgradeTaxCode(string previousTaxCode)
			{
				// Normal straight forward case...
				if ( Regex.IsMatch(previousTaxCode, @"^[1-9][0-9]{0,5}L$") )
				{
					// Reached only when the whole code is one to six digits with no leading zero,
					// followed by an uppercase L; a lowercase l, a leading zero or another suffix
					// skips this branch. The number is the text minus its last character, and six
					// digits is at most 999999, so int.Parse and the later addition cannot
					// overflow.
					int prevTcNum = int.Parse
					(
						previousTaxCode.Substring(0, previousTaxCode.Length - 1)
					);

					// Adds the uplift and appends the original last character, which the pattern
					// guarantees is L. Example: "810L" gives 810 + 134 = 944 and returns "944L";
					// "1000L" returns "1134L".
					return String.Concat((prevTcNum + TaxCodeUplift),
						previousTaxCode[previousTaxCode.Length - 1]);
				}

				// This is used with employees who have jobs at a low rate
				//  of earning.
				if ( String.Compare(previousTaxCode, "NI", StringComparison.OrdinalIgnoreCase) == 0 )
				{
					// "NI" is matched ignoring case, so "ni" and "Ni" also map to the emergency
					// code. Any input that is neither a simple L code nor NI is returned unchanged
					// by the next line; a null input makes Regex.IsMatch throw
					// ArgumentNullException before either test.
					return Constants.Tax.EmergencyTaxCode;
				}

				// What else could we do?
				return previousTaxCode;
			}
		}

		/// <summary>
		/// National Insurance tables: each is a dictionary keyed by
		/// NationalInsuranceEarningsLimitType, holding an inner dictionary keyed by a long table
		/// number. A lookup with a key that was never added throws KeyNotFoundException, so the key
		/// sets filled below are the only valid ones.
		/// </summary>
		public static class Nic
		{
			/// <summary>
			/// Age bounds stored as ints; nothing in this class applies them.
			/// </summary>
			public const int MinimumAge = 16;
			public const int MaximumAge = 65;

			/// <summary>
			/// Only table keys 1, 2 and 3 are filled here, unlike the rate tables, which use 1, 2,
			/// 3, 4, 5, 8, 9 and 11, so the inner key here is not the same set as the rate tables'
			/// table key.
			/// </summary>
			public static Dictionary<NationalInsuranceEarningsLimitType, 
				Dictionary<long, int>> EarningsLimits;

			// Employee.
			public static Dictionary<
				NationalInsuranceEarningsLimitType,
				Dictionary<long, decimal>> EmployeeRates;

			// Employer.
			public static Dictionary<
				NationalInsuranceEarningsLimitType,
				Dictionary<long, decimal>> EmployerRates;

			// Employee.
			public static Dictionary<
				NationalInsuranceEarningsLimitType,
				Dictionary<long, decimal>> EmployeeRebateRates;

			// Employer.
			public static Dictionary<
				NationalInsuranceEarningsLimitType,
				Dictionary<long, decimal>> EmployerRebateRates;

			/// <summary>
			/// Filled with the same eight table keys as the rate dictionaries; every value is
			/// distinct, so ordering by it never ties.
			/// </summary>
			public static Dictionary<long, int> TablePriority;

			/// <summary>
			/// Builds every Nic dictionary in one pass; the outer dictionary must be created before
			/// any inner entry is assigned, which is why each block starts with a new Dictionary.
			/// </summary>
			static Nic()
			{






				#region EarningsLimits

				// Per inner key, the limits rise strictly in this order: Unliable,
				// LowerEarningsLimit, SecondaryThreshold, PrimaryThreshold, UpperAccrualPoint,
				// UpperEarningsLimit, AboveUpperEarningsLimit. For key 1, for example, that is 0,
				// 109, 148, 149, 770, 797, then int.MaxValue.
				EarningsLimits = new Dictionary<NationalInsuranceEarningsLimitType, Dictionary<long, int>>();

				// Unliable is zero for every inner key, the bottom of each ascending sequence.
				EarningsLimits[NationalInsuranceEarningsLimitType.
					Unliable] = new Dictionary<long, int>();
				EarningsLimits[NationalInsuranceEarningsLimitType.
					Unliable][1] = 0;
				EarningsLimits[NationalInsuranceEarningsLimitType.
					Unliable][2] = 0;
				EarningsLimits[NationalInsuranceEarningsLimitType.
					Unliable][3] = 0;

				// For keys 2 and 3 the sequence continues the same way: 473, 641, 646, 3337, 3454
				// and 5668, 7696, 7755, 40040, 41450.
				EarningsLimits[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit] = new Dictionary<long, int>();
				EarningsLimits[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][1] = 109;
				EarningsLimits[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][2] = 473;
				EarningsLimits[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][3] = 5668;

				// The secondary threshold values sit below the primary threshold values for all
				// three keys (148 against 149, 641 against 646, 7696 against 7755), so any code
				// that walks these types in enum order relies on that ordering.
				EarningsLimits[NationalInsuranceEarningsLimitType.
					SecondaryThreshold] = new Dictionary<long, int>();
				EarningsLimits[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][1] = 148;
				EarningsLimits[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][2] = 641;
				EarningsLimits[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][3] = 7696;

				EarningsLimits[NationalInsuranceEarningsLimitType.
					PrimaryThreshold] = new Dictionary<long, int>();
				EarningsLimits[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][1] = 149;
				EarningsLimits[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][2] = 646;				
				EarningsLimits[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][3] = 7755;

				EarningsLimits[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint] = new Dictionary<long, int>();
				EarningsLimits[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][1] = 770;
				EarningsLimits[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][2] = 3337;
				EarningsLimits[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][3] = 40040;

				EarningsLimits[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit] = new Dictionary<long, int>();
				EarningsLimits[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][1] = 797;
				EarningsLimits[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][2] = 3454;
				EarningsLimits[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][3] = 41450;

				// int.MaxValue gives an open top to each sequence, so every earnings value is
				// below the last limit.
				EarningsLimits[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit] = new Dictionary<long, int>();
				EarningsLimits[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][1] = int.MaxValue;
				EarningsLimits[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][2] = int.MaxValue;
				EarningsLimits[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][3] = int.MaxValue;

				#endregion EarningsLimits






				#region EmployeeRates

				// Employee rates are filled for all seven limit types and the eight table keys 1,
				// 2, 3, 4, 5, 8, 9 and 11.
				EmployeeRates = new Dictionary<NationalInsuranceEarningsLimitType, Dictionary<long, decimal>>();
				// The rebate dictionary is created here but has no Unliable entry, so looking up
				// Unliable in EmployeeRebateRates throws KeyNotFoundException, unlike
				// EmployeeRates.
				EmployeeRebateRates = new Dictionary<NationalInsuranceEarningsLimitType,
					Dictionary<long, decimal>>();

				// All zero, matching the zero limit above.
				EmployeeRates[NationalInsuranceEarningsLimitType.
					Unliable] = new Dictionary<long, decimal>();
				EmployeeRates[NationalInsuranceEarningsLimitType.
					Unliable][1] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					Unliable][2] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					Unliable][3] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					Unliable][4] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					Unliable][5] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					Unliable][8] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					Unliable][9] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					Unliable][11] = 0.00M;

				// Every employee rate at LowerEarningsLimit, SecondaryThreshold and
				// PrimaryThreshold is zero; the first non-zero employee rates appear under
				// UpperAccrualPoint.
				EmployeeRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit] = new Dictionary<long, decimal>();
				EmployeeRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][1] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][2] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][3] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][4] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][5] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][8] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][9] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][11] = 0.00M;

				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit] = new Dictionary<long, decimal>();
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][1] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][2] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][3] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][4] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][5] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][8] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][9] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][11] = 0.00M;

				EmployeeRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold] = new Dictionary<long, decimal>();
				EmployeeRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][1] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][2] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][3] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][4] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][5] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][8] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][9] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][11] = 0.00M;

				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold] = new Dictionary<long, decimal>();
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][1] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][2] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][3] = 0.00M;
				// Only tables 4 and 9 carry a non-zero employee rebate, 0.014, and only under
				// SecondaryThreshold and PrimaryThreshold; every other rebate entry is zero.
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][4] = .014M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][5] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][8] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][9] = .014M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][11] = 0.00M;

				EmployeeRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold] = new Dictionary<long, decimal>();
				EmployeeRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][1] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][2] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][3] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][4] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][5] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][8] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][9] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][11] = 0.00M;

				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold] = new Dictionary<long, decimal>();
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][1] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][2] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][3] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][4] = 0.014M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][5] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][8] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][9] = 0.014M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][11] = 0.00M;

				// Table 3 and table 11 are zero under every limit type; tables 8 and 9 share 0.02;
				// tables 2 and 5 share 0.0585.
				EmployeeRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint] = new Dictionary<long, decimal>();
				EmployeeRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][1] = 0.12M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][2] = .0585M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][3] = 0.00M;
				// Table 4 is the only key whose rate differs between UpperAccrualPoint (0.106) and
				// UpperEarningsLimit (0.12); for every other key the two entries are equal.
				EmployeeRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][4] = 0.106M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][5] = .0585M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][8] = 0.02M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][9] = 0.02M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][11] = 0.00M;

				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint] = new Dictionary<long, decimal>();
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][1] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][2] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][3] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][4] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][5] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][8] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][9] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][11] = 0.00M;

				EmployeeRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit] = new Dictionary<long, decimal>();
				EmployeeRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][1] = 0.12M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][2] = .0585M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][3] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][4] = 0.12M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][5] = .0585M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][8] = 0.02M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][9] = 0.02M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][11] = 0.00M;

				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit] = new Dictionary<long, decimal>();
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][1] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][2] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][3] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][4] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][5] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][8] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][9] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][11] = 0.00M;

				// Above the upper earnings limit every table with a non-zero rate drops to 0.02,
				// while tables 3 and 11 stay at zero.
				EmployeeRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit] = new Dictionary<long, decimal>();
				EmployeeRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][1] = 0.02M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][2] = 0.02M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][3] = 0.00M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][4] = 0.02M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][5] = 0.02M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][8] = 0.02M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][9] = 0.02M;
				EmployeeRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][11] = 0.00M;

				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit] = new Dictionary<long, decimal>();
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][1] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][2] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][3] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][4] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][5] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][8] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][9] = 0.00M;
				EmployeeRebateRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][11] = 0.00M;
				#endregion






				#region EmployerRates

				// Employer rates use the same two-level layout and the same eight table keys as
				// the employee rates.
				EmployerRates = new Dictionary<NationalInsuranceEarningsLimitType, Dictionary<long, decimal>>();
				// As with the employee rebates, no Unliable entry is added to EmployerRebateRates,
				// so that lookup throws KeyNotFoundException.
				EmployerRebateRates = new Dictionary<NationalInsuranceEarningsLimitType,
					Dictionary<long, decimal>>();

				// Employer rates stay zero for every key under Unliable, LowerEarningsLimit and
				// SecondaryThreshold.
				EmployerRates[NationalInsuranceEarningsLimitType.
					Unliable] = new Dictionary<long, decimal>();
				EmployerRates[NationalInsuranceEarningsLimitType.
					Unliable][1] = 0.00M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					Unliable][2] = 0.00M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					Unliable][3] = 0.00M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					Unliable][4] = 0.00M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					Unliable][5] = 0.00M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					Unliable][8] = 0.00M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					Unliable][9] = 0.00M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					Unliable][11] = 0.00M;

				EmployerRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit] = new Dictionary<long, decimal>();
				EmployerRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][1] = 0.00M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][2] = 0.00M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][3] = 0.00M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][4] = 0.00M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][5] = 0.00M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][8] = 0.00M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][9] = 0.00M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][11] = 0.00M;

				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit] = new Dictionary<long, decimal>();
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][1] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][2] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][3] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][4] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][5] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][8] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][9] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					LowerEarningsLimit][11] = 0.00M;

				EmployerRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold] = new Dictionary<long, decimal>();
				EmployerRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][1] = 0.00M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][2] = 0.00M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][3] = 0.00M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][4] = 0.00M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][5] = 0.00M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][8] = 0.00M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][9] = 0.00M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][11] = 0.00M;

				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold] = new Dictionary<long, decimal>();
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][1] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][2] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][3] = 0.00M;
				// Employer rebate is non-zero only under SecondaryThreshold, at 0.034 for tables
				// 4, 5 and 9; table 5 has an employer rebate here but no employee rebate.
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][4] = .034M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][5] = .034M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][8] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][9] = .034M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					SecondaryThreshold][11] = 0.00M;
			
				// From PrimaryThreshold on, tables 1, 2, 3 and 8 use 0.138, while tables 4, 5 and
				// 9 use 0.104 up to UpperAccrualPoint; table 11 is zero throughout.
				EmployerRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold] = new Dictionary<long, decimal>();
				EmployerRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][1] = .138M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][2] = .138M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][3] = .138M;
				// Table 4 keeps 0.104 under PrimaryThreshold and UpperAccrualPoint but rises to
				// 0.138 under UpperEarningsLimit, so a change to one limit type's entry does not
				// carry to the next.
				EmployerRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][4] = .104M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][5] = .104M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][8] = .138M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][9] = .104M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][11] = 0.00M;

				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold] = new Dictionary<long, decimal>();
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][1] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][2] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][3] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][4] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][5] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][8] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][9] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					PrimaryThreshold][11] = 0.00M;

				EmployerRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint] = new Dictionary<long, decimal>();
				EmployerRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][1] = .138M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][2] = .138M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][3] = .138M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][4] = .104M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][5] = .104M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][8] = .138M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][9] = .104M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][11] = 0.00M;

				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint] = new Dictionary<long, decimal>();
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][1] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][2] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][3] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][4] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][5] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][8] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][9] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					UpperAccrualPoint][11] = 0.00M;

				// Under UpperEarningsLimit and above, every employer table except 11 is 0.138, so
				// the lower 0.104 applies only under PrimaryThreshold and UpperAccrualPoint.
				EmployerRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit] = new Dictionary<long, decimal>();
				EmployerRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][1] = .138M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][2] = .138M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][3] = .138M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][4] = .138M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][5] = .138M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][8] = .138M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][9] = .138M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][11] = 0.00M;

				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit] = new Dictionary<long, decimal>();
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][1] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][2] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][3] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][4] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][5] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][8] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][9] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					UpperEarningsLimit][11] = 0.00M;

				// The employer rate above the upper earnings limit is not reduced, unlike the
				// employee rate, which falls to 0.02.
				EmployerRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit] = new Dictionary<long, decimal>();	
			
				EmployerRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][1] = .138M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][2] = .138M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][3] = .138M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][4] = .138M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][5] = .138M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][8] = .138M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][9] = .138M;
				EmployerRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][11] = 0.00M;

				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit] = new Dictionary<long, decimal>();
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][1] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][2] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][3] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][4] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][5] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][8] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][9] = 0.00M;
				EmployerRebateRates[NationalInsuranceEarningsLimitType.
					AboveUpperEarningsLimit][11] = 0.00M;
				#endregion EmployerRates






				#region Security
				// Remembering 1 = A etc. in the database.
				TablePriority = new Dictionary<long,int>();
				// Keys are table numbers matching the rate dictionaries; values are distinct
				// orderings, with 5 (value 2) lowest and 8 (value 11) highest among the ordinary
				// tables.
				TablePriority[1] = 7;
				TablePriority[2] = 3;
				TablePriority[3] = 8;
				TablePriority[4] = 6;
				TablePriority[5] = 2;
				// Tables 8 and 9 hold the two largest finite values, so in an ascending sort they
				// come just before table 11.
				TablePriority[8] = 11;
				TablePriority[9] = 10;
				// De minimus employees.
				TablePriority[11] = int.MaxValue;
				#endregion Security
			}
		}

		/// <summary>
		/// Student loan values: an annual amount and a rate stored as a decimal fraction.
		/// </summary>
		public static class  StudentLoan
		{
			/// <summary>
			/// Held as decimal, so arithmetic against payroll amounts does not lose pennies to
			/// binary floating point.
			/// </summary>
			public static readonly decimal AnnualExemption = 16365M;
			public static readonly decimal Rate = 0.09M;
		}

		/// <summary>
		/// Statutory pay values stored as week and day counts and decimal fractions, plus two
		/// date-keyed tables filled by the static constructor.
		/// </summary>
		public static class Smp
		{
			public const int WeeksOfContinuousEmployment = 26;
			public static readonly decimal AweBasedRatePercentage = 0.9M;
			public const int MinimumWeeks = 2;
			public const int MaximumWeeks = 52;
			public const int MaximumStatutoryPayWeeks = 39;
			public const int MaximumWeeksBeforeBirthDate = 11;
			public const int WeeksBeforeBirthWeek = 15;
			public const int IllnessWeeks = 4;
			public const int UpperRateWeeks = 6;
			public const int AllowableKeepInTouchDays = 10;
			public const int AweWeeks = 8;
			/// <summary>
			/// 0.92 written as a decimal fraction; the same value is repeated in the Ospp, Aspp and
			/// Sap classes, so a change must be made in each.
			/// </summary>
			public static readonly decimal StandardRecoveryRate = 0.92M;
			/// <summary>
			/// Evaluates to 0.03; computed once when the class is initialised, and each of the
			/// three statutory pay classes below repeats the same expression.
			/// </summary>
			public static readonly decimal NicCompensationRate = 3.0M / 100;

			/// <summary>
			/// Dictionary does not keep keys sorted, so a caller that needs the rate for a given
			/// date must compare the keys itself rather than rely on enumeration order.
			/// </summary>
			public static readonly Dictionary<DateTime, decimal> WeeklyRates =
				new Dictionary<DateTime, decimal>();

			public static readonly Dictionary<DateTime, decimal> ApplicableLowerEarningsLimits =
				new Dictionary<DateTime,decimal>();

			/// <summary>
			/// Runs once before first use of Smp; the readonly modifier only fixes the dictionary
			/// reference, so the entries can still be changed afterwards.
			/// </summary>
			static Smp()
			{
				WeeklyRates[new DateTime(2013, 4, 7)] = 136.78M;
				WeeklyRates[new DateTime(2012, 4, 1)] = 135.45M;
				// DateTime.MinValue is earlier than every other DateTime, so this entry is the one
				// with the earliest key in the table.
				WeeklyRates[DateTime.MinValue] = 124.88M;

				// These keys fall in July, unlike the WeeklyRates keys in April, so the two tables
				// are keyed by unrelated dates.
				ApplicableLowerEarningsLimits[new DateTime(2012, 7, 14)] = 102;
				ApplicableLowerEarningsLimits[new DateTime(2013, 7, 13)] = 107;
				ApplicableLowerEarningsLimits[new DateTime(2014, 7, 19)] = 109;
			}
		}

		/// <summary>
		/// Same layout as Smp, with a second lower earnings limit table whose keys fall at the
		/// start of April instead of July.
		/// </summary>
		public static class Ospp
		{
			public static readonly decimal AweBasedRatePercentage = 0.9M;
			public const int MinimumStatutoryPayWeeks = 1;
			public const int MaximumStatutoryPayWeeks = 2;
			public const int MaximumWeeksAfterBirthDate = 8;
			public const int WeeksBeforeBirthWeek = 15;
			public const int AllowableKeepInTouchDays = 0;
			public const int AweWeeks = 8;
			public static readonly decimal StandardRecoveryRate = 0.92M;
			public static readonly decimal NicCompensationRate = 3.0M / 100;
			public static readonly Dictionary<DateTime, decimal> WeeklyRates =
				new Dictionary<DateTime, decimal>();
			public static readonly Dictionary<DateTime, decimal> ApplicableLowerEarningsLimits =
				new Dictionary<DateTime, decimal>();

			/// <summary>
			/// Holds the same amounts as ApplicableLowerEarningsLimits (102, 107, 109) under
			/// different date keys, so choosing the table changes only which date selects each
			/// amount.
			/// </summary>
			public static readonly Dictionary<DateTime, decimal>
				ApplicableLowerEarningsLimitsForAdoption =
					new Dictionary<DateTime, decimal>();

			static Ospp()
			{
				WeeklyRates[new DateTime(2013, 4, 7)] = 136.78M;
				WeeklyRates[new DateTime(2012, 4, 1)] = 135.45M;
				WeeklyRates[DateTime.MinValue] = 124.88M;

				ApplicableLowerEarningsLimits[new DateTime(2012, 7, 14)] = 102;
				ApplicableLowerEarningsLimits[new DateTime(2013, 7, 13)] = 107;
				ApplicableLowerEarningsLimits[new DateTime(2014, 7, 19)] = 109;

				ApplicableLowerEarningsLimitsForAdoption[new DateTime(2012, 3, 31)] = 102;
				ApplicableLowerEarningsLimitsForAdoption[new DateTime(2013, 4, 6)] = 107;
				ApplicableLowerEarningsLimitsForAdoption[new DateTime(2014, 4, 5)] = 109;
			}
		}

		/// <summary>
		/// Same layout as Ospp, with a longer maximum pay period and a minimum number of weeks
		/// after the birth date.
		/// </summary>
		public static class Aspp
		{
			public const int MinimumStatutoryPayWeeks = 1;
			/// <summary>
			/// Paired with MinimumStatutoryPayWeeks, this gives an inclusive range of 1 to 26
			/// weeks.
			/// </summary>
			public const int MaximumStatutoryPayWeeks = 26;
			public const int MinimumWeeksAfterBirthDate = 20;
			public const int WeeksBeforeBirthWeek = 15;
			public const int AllowableKeepInTouchDays = 10;
			public const int AweWeeks = 8;
			public static readonly decimal AweBasedRatePercentage = 0.9M;
			public static readonly decimal StandardRecoveryRate = 0.92M;
			public static readonly decimal NicCompensationRate = 3.0M / 100;
			public static readonly Dictionary<DateTime, decimal> WeeklyRates = new Dictionary<DateTime, decimal>();
			public static readonly Dictionary<DateTime, decimal> ApplicableLowerEarningsLimits =
				new Dictionary<DateTime, decimal>();
			public static readonly Dictionary<DateTime, decimal>
				ApplicableLowerEarningsLimitsForAdoption =
					new Dictionary<DateTime, decimal>();

			static Aspp()
			{
				WeeklyRates[new DateTime(2013, 4, 7)] = 136.78M;
				WeeklyRates[new DateTime(2012, 4, 1)] = 135.45M;
				WeeklyRates[DateTime.MinValue] = 124.88M;

				ApplicableLowerEarningsLimits[new DateTime(2012, 7, 14)] = 102;
				ApplicableLowerEarningsLimits[new DateTime(2013, 7, 13)] = 107;
				ApplicableLowerEarningsLimits[new DateTime(2014, 7, 19)] = 109;

				ApplicableLowerEarningsLimitsForAdoption[new DateTime(2012, 3, 31)] = 102;
				ApplicableLowerEarningsLimitsForAdoption[new DateTime(2013, 4, 6)] = 107;
				ApplicableLowerEarningsLimitsForAdoption[new DateTime(2014, 4, 5)] = 109;
			}
		}

		/// <summary>
		/// Adoption pay values; its only lower earnings limit table uses the April keys that Ospp
		/// and Aspp use for their adoption tables.
		/// </summary>
		public static class Sap
		{
			public const int MinimumWeeks = 1;
			public const int MaximumWeeks = 52;
			public const int MaximumStatutoryPayWeeks = 39;
			public const int MaximumDaysBeforePlacementDate = 14;
			public const int AllowableKeepInTouchDays = 10;
			public const int AweWeeks = 8;
			public static readonly decimal AweBasedRatePercentage = 0.9M;
			public static readonly decimal StandardRecoveryRate = 0.92M;
			public static readonly decimal NicCompensationRate = 3.0M / 100;
			public static readonly Dictionary<DateTime, decimal> WeeklyRates = new Dictionary<DateTime, decimal>();
			public static readonly Dictionary<DateTime, decimal> ApplicableLowerEarningsLimits =
				new Dictionary<DateTime, decimal>();

			static Sap()
			{
				WeeklyRates[new DateTime(2013, 4, 7)] = 136.78M;
				WeeklyRates[new DateTime(2012, 4, 1)] = 135.45M;
				WeeklyRates[DateTime.MinValue] = 124.88M;

				// These keys match Ospp.ApplicableLowerEarningsLimitsForAdoption, not the July
				// keys of Smp.
				ApplicableLowerEarningsLimits[new DateTime(2012, 3, 31)] = 102;
				ApplicableLowerEarningsLimits[new DateTime(2013, 4, 6)] = 107;
				ApplicableLowerEarningsLimits[new DateTime(2014, 4, 5)] = 109;
			}
		}

		/// <summary>
		/// Sick pay values: day and week counts, a recovery percentage, weekly rates keyed by date,
		/// and a per-day fraction table.
		/// </summary>
		public static class Ssp
		{
			public const int WaitingDays = 3;
			public const int PeriodOfIncapacityToWorkMinimumDays = 4;
			public const int MaximumLinkDays = 56;
			public const int MaximumLinkYears = 3;
			/// <summary>
			/// Declared as decimal, unlike the int counts around it, so it can be used directly in
			/// decimal arithmetic.
			/// </summary>
			public static readonly decimal MaximumPayableWeeks = 28;
			public const int AverageWeeklyEarningsWeeks = 8;
			/// <summary>
			/// Evaluates to 0.13.
			/// </summary>
			public static readonly decimal PercentageThresholdSchemeRecoveryRate = 13.0M / 100;
			public static readonly Dictionary<DateTime, decimal> WeeklyRates =
				new Dictionary<DateTime, decimal>();

			/// <summary>
			/// Maps a number of working days in the week to the fraction of
			///  the weekly rate paid for each day.
			/// </summary>
			public static readonly Dictionary<int, decimal> RateFraction =
				new Dictionary<int, decimal>(7);


			/// <summary>
			/// Fills both tables once; RateFraction gets exactly the keys 1 to 7, so any day count
			/// outside that range throws KeyNotFoundException on lookup.
			/// </summary>
			static Ssp()
			{
				// Each key falls on 6 April, and no key earlier than 2010-04-06 exists, unlike the
				// statutory pay tables, which have a DateTime.MinValue entry.
				WeeklyRates[new DateTime(2013, 4, 6)] = 86.70M;
				WeeklyRates[new DateTime(2012, 4, 6)] = 85.85M;
				WeeklyRates[new DateTime(2011, 4, 6)] = 81.60M;
				WeeklyRates[new DateTime(2010, 4, 6)] = 79.15M;

				for (int i = 1; i <= 7; i++)
				{
					// Decimal division, so 1M / 5 is exactly 0.2 and a weekly rate of 86.70 gives
					// 17.34 per day; 1M / 3 is rounded to 28 significant digits, so three such
					// daily amounts may differ from the weekly rate in the last digit.
					RateFraction[i] = 1M / i;
				}
			}
		}

		/// <summary>
		/// Attachment order amounts held as decimals in currency units.
		/// </summary>
		public static class AttachmentOrders
		{
			public static readonly decimal AdministrationCharge = 1.0M;
			public static readonly decimal ScottishCmaProtectedEarningsRate = 13.64M;
		}

		/// <summary>
		/// Contains annual leave constants.
		/// </summary>
		public static class AnnualLeave
		{
			/// <summary>
			/// Stored as a whole number of days, separate from the decimal week and hour allowances
			/// below.
			/// </summary>
			public const int DefaultNumberOfAnnualLeaveDaysInYear = 28;
			/// <summary>
			/// A decimal number of weeks, kept as decimal so fractional weeks are exact.
			/// </summary>
			public static readonly decimal HolidayWeeksAllowance = 5.6M;

			/// <summary>
			/// A decimal factor given to four places; nothing in this class multiplies it by
			/// anything.
			/// </summary>
			public static readonly decimal HolidayHoursAllowance = 0.1207M;

			/// <summary>
			/// Equivalent to employing someone for seven and a half hours a day
			/// </summary>
			public static readonly decimal DefaultNumberOfHoursInDay = 7.5M;
		}

		/// <summary>
		/// Contains constants for RTI.
		/// </summary>
		public static class Rti
		{
			/// <summary>
			/// This constant indicates the maximum number of employees in a box that
			///  the user can create before the alignment FPS must be produced.
			/// </summary>
			public const int NumberOfEmployeesInAlignmentFps = 250;
			/// <summary>
			/// This constant indicates the maximum number of employees to present
			///  in a pay run report for non-variation of return submissions.
			/// </summary>
			public const int NumberOfEmployeesInNvr = 100;

			/// <summary>
			/// Fourteen days after StartOfFollowingPayrollCalendar, that is 2014-04-20; evaluated
			/// when Rti is first used, and reads the parent class's start date, which the runtime
			/// initialises first.
			/// </summary>
			public static readonly DateTime EyuFromDate = StartOfFollowingPayrollCalendar.AddDays(14);
		}
		#endregion Nested types

	}
}
