/*
 * Turns report or list items into the employee or payslip they hold, and works out National
 * Insurance and loan settings for them. The two getters test the object's type in a fixed order,
 * unwrap Selectable wrappers and give null when nothing matches. DiscernNationalInsuranceTable
 * builds a table from the age, circumstance and location fields. UndiscernNationalInsuranceTable
 * goes the other way: it sets those fields from the current table and then rebuilds the table from
 * them. The loan checks test whether a plan is set and whether its start and stop dates overlap a
 * pay date or the whole payroll year.
 */
using System;
using Belvovan.UK.Workings;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
	public static class IPayslipOrEmployeeExtensions
	{
		/// <summary>
		/// Employee and Payslip come back as they are, and Selectable wrappers give their Item.
		/// Items wrapped as IPayee must be Employee objects, and items wrapped as IStatement or
		/// IBankPayment must be Payslip objects, because these are cast and the cast throws
		/// otherwise. Any other object, and null, gives null.
		/// </summary>
		public static IPayslipOrEmployee GetPayslipOrEmployee(object obj)
		{
			if (obj is Employee employee)
			{
				return employee;
			}

			if (obj is Selectable<Employee> selectableEmployee)
			{
				return selectableEmployee.Item;
			}

			if (obj is Selectable<IPayee> selectableIPayee)
			{
				return (Employee)selectableIPayee.Item;
			}

			if (obj is Payslip payslip)
			{
				return payslip;
			}

			if (obj is Selectable<Payslip> selectablePayslip)
			{
				return selectablePayslip.Item;
			}

			if (obj is Selectable<IStatement> selectableStatement)
			{
				return (Payslip)selectableStatement.Item;
			}

			if (obj is Selectable<IBankPayment> selectableBankPayment)
			{
				return (Payslip)selectableBankPayment.Item;
			}

			return null;
		}

		/// <summary>
		/// Follows the same type order as GetPayslipOrEmployee, but every payslip form gives the
		/// payslip's Employee instead of the payslip.
		/// </summary>
		public static Employee GetEmployee(object obj)
		{
			if (obj is Employee employee)
			{
				return employee;
			}

			if (obj is Selectable<Employee> selectableEmployee)
			{
				return selectableEmployee.Item;
			}

			if (obj is Selectable<IPayee> selectableIPayee)
			{
				return (Employee)selectableIPayee.Item;
			}

			if (obj is Payslip payslip)
			{
				return payslip.Employee;
			}

			if (obj is Selectable<Payslip> selectablePayslip)
			{
				return selectablePayslip.Item.Employee;
			}

			if (obj is Selectable<IStatement> selectableStatement)
			{
				return ((Payslip)selectableStatement.Item).Employee;
			}

			if (obj is Selectable<IBankPayment> selectableBankPayment)
			{
				return ((Payslip)selectableBankPayment.Item).Employee;
			}

			return null;
		}

		/// <summary>
		/// The three enum fields go to the shared Nic lookup as ints, and ConvertBack maps its
		/// result to this library's table type.
		/// </summary>
		public static NationalInsuranceTable DiscernNationalInsuranceTable(this IPayslipOrEmployee entity)
		{
			return Constants.Nic.DiscernNationalInsuranceTable((int)entity.NationalInsuranceAge,
				(int)entity.NationalInsuranceCircumstance,
				(int)entity.NationalInsuranceLocation).ConvertBack();
		}

		/// <summary>
		/// The entity must be an Employee or a Payslip, since anything else fails the cast. Age is
		/// taken at the start of the payroll calendar. notLowerAge turns it into a band: 14 gives
		/// Under16, 18 gives AtLeast16AndUnder21 and 40 gives AtLeast21AndUnderStatePensionAge.
		/// </summary>
		internal static void UndiscernNationalInsuranceTable(this IPayslipOrEmployee entity)
		{
			var employee = (entity as Employee) ?? ((Payslip)entity).Employee;
			// An unknown age counts as 30, which lands in the AtLeast21AndUnderStatePensionAge
			// band.
			var age = employee.GetAge(Constants.StartOfPayrollCalendar) ?? 30;
			var notLowerAge = (age < 16) ? NationalInsuranceAge.Under16 : (age < 21) ? NationalInsuranceAge.AtLeast16AndUnder21 : NationalInsuranceAge.AtLeast21AndUnderStatePensionAge;

			// The table is converted before any field changes, so every branch below tests the
			// table as it was on entry.
			var nationalInsuranceTable = entity.NationalInsuranceTable.Convert();
			// Table X is tested on the raw value before the converted checks. Under 16 gives
			// Under16 with ApprenticeUnder25, and older ages give their band with no circumstance.
			// The location is left as it was.
			if (entity.NationalInsuranceTable == BrightPay.Data.NationalInsuranceTable.X)
			{
				entity.NationalInsuranceAge = (age < 16) ? NationalInsuranceAge.Under16 : notLowerAge;
				entity.NationalInsuranceCircumstance = (age < 16) ? NationalInsuranceCircumstance.ApprenticeUnder25 : NationalInsuranceCircumstance.None;
			}
			else if (nationalInsuranceTable.IsStandard())
			{
				// Here an under-16 gets the 21-to-state-pension band instead of Under16. For the
				// location, the mariner flag is tested first, then freeport, then investment zone,
				// and English or Welsh is the fallback, so a table with several flags takes the
				// first match.
				entity.NationalInsuranceAge = (age < 16) ? NationalInsuranceAge.AtLeast21AndUnderStatePensionAge : notLowerAge;
				entity.NationalInsuranceCircumstance = NationalInsuranceCircumstance.None;
				entity.NationalInsuranceLocation = nationalInsuranceTable.IsMariner() ? NationalInsuranceLocation.EnglishOrWelshMariner : nationalInsuranceTable.IsFreeport() ? NationalInsuranceLocation.EnglishOrWelshFreeportForTaxYear2022to2023 : nationalInsuranceTable.IsInvestmentZone() ? NationalInsuranceLocation.EnglishInvestmentZone2022: NationalInsuranceLocation.EnglishOrWelsh;
			}
			else if  (nationalInsuranceTable.IsMwrre())
			{
				// The age and circumstance are fixed whatever the employee's computed age.
				entity.NationalInsuranceAge = NationalInsuranceAge.AtLeast21AndUnderStatePensionAge;
				entity.NationalInsuranceCircumstance = NationalInsuranceCircumstance.ReducedRateFemale;
				entity.NationalInsuranceLocation = nationalInsuranceTable.IsMariner() ? NationalInsuranceLocation.EnglishOrWelshMariner : nationalInsuranceTable.IsFreeport() ? NationalInsuranceLocation.EnglishOrWelshFreeportForTaxYear2022to2023 : nationalInsuranceTable.IsInvestmentZone() ? NationalInsuranceLocation.EnglishInvestmentZone2022 : NationalInsuranceLocation.EnglishOrWelsh;
			}
			else if (nationalInsuranceTable.IsStatePensionAge())
			{
				// The age is fixed at state pension age whatever the computed age.
				entity.NationalInsuranceAge = NationalInsuranceAge.AtLeastStatePensionAge;
				entity.NationalInsuranceCircumstance = NationalInsuranceCircumstance.None;
				entity.NationalInsuranceLocation = nationalInsuranceTable.IsMariner() ? NationalInsuranceLocation.EnglishOrWelshMariner : nationalInsuranceTable.IsFreeport() ? NationalInsuranceLocation.EnglishOrWelshFreeportForTaxYear2022to2023 : nationalInsuranceTable.IsInvestmentZone() ? NationalInsuranceLocation.EnglishInvestmentZone2022 : NationalInsuranceLocation.EnglishOrWelsh;
			}
			else if (nationalInsuranceTable.IsApprentice())
			{
				// Only the mariner flag is tested for the location, so freeport and
				// investment-zone flags end up as English or Welsh.
				entity.NationalInsuranceAge = (age < 16) ? NationalInsuranceAge.AtLeast21AndUnderStatePensionAge : notLowerAge;
				entity.NationalInsuranceCircumstance = NationalInsuranceCircumstance.ApprenticeUnder25;
				entity.NationalInsuranceLocation = nationalInsuranceTable.IsMariner() ? NationalInsuranceLocation.EnglishOrWelshMariner : NationalInsuranceLocation.EnglishOrWelsh;
			}
			else if (nationalInsuranceTable.IsDeferment())
			{
				// A deferment table fixes the adult band and the AnotherJobWithEarningsAtUel
				// circumstance.
				entity.NationalInsuranceAge = NationalInsuranceAge.AtLeast21AndUnderStatePensionAge;
				entity.NationalInsuranceCircumstance = NationalInsuranceCircumstance.AnotherJobWithEarningsAtUel;
				entity.NationalInsuranceLocation = nationalInsuranceTable.IsMariner() ? NationalInsuranceLocation.EnglishOrWelshMariner : nationalInsuranceTable.IsFreeport() ? NationalInsuranceLocation.EnglishOrWelshFreeportForTaxYear2022to2023 : nationalInsuranceTable.IsInvestmentZone() ? NationalInsuranceLocation.EnglishInvestmentZone2022 : NationalInsuranceLocation.EnglishOrWelsh;
			}
			else if (nationalInsuranceTable.IsStandardUnder21())
			{
				// The age is fixed to the 16-to-21 band even when the computed age falls outside
				// it.
				entity.NationalInsuranceAge = NationalInsuranceAge.AtLeast16AndUnder21;
				entity.NationalInsuranceCircumstance = NationalInsuranceCircumstance.None;
				entity.NationalInsuranceLocation = nationalInsuranceTable.IsMariner() ? NationalInsuranceLocation.EnglishOrWelshMariner : NationalInsuranceLocation.EnglishOrWelsh;
			}
			else if (nationalInsuranceTable.IsDefermentUnder21())
			{
				entity.NationalInsuranceAge = NationalInsuranceAge.AtLeast16AndUnder21;
				entity.NationalInsuranceCircumstance = NationalInsuranceCircumstance.AnotherJobWithEarningsAtUel;
				entity.NationalInsuranceLocation = nationalInsuranceTable.IsMariner() ? NationalInsuranceLocation.EnglishOrWelshMariner : NationalInsuranceLocation.EnglishOrWelsh;
			}
			else if (nationalInsuranceTable.IsVeteran())
			{
				// A veteran table clears the location to None rather than picking a mariner or
				// regional one.
				entity.NationalInsuranceAge = (age < 16) ? NationalInsuranceAge.AtLeast21AndUnderStatePensionAge : notLowerAge;
				entity.NationalInsuranceCircumstance = NationalInsuranceCircumstance.Veteran;
				entity.NationalInsuranceLocation = NationalInsuranceLocation.None;
			}

			// Rebuilding the table from the fields just set keeps the table and the fields in
			// step. If no branch matched, the fields are left as they were and only the table is
			// recomputed from them.
			entity.NationalInsuranceTable = entity.DiscernNationalInsuranceTable();
		}

		/// <summary>
		/// The entity itself is used if it is a Payslip; otherwise the employee's most recently
		/// closed payslip is used. With a payslip, only its estimated pay date is tested. With
		/// none, the range runs from the calendar start to the day before the following calendar
		/// starts.
		/// </summary>
		public static bool IsStudentLoanDeductableAndInRange(this IPayslipOrEmployee entity)
		{
			var payslip = entity as Payslip ?? (entity as Employee)?.GetMostRecentlyClosedPayslip();
			return (payslip == null) ? IsStudentLoanDeductableAndInRange(entity, Constants.StartOfPayrollCalendar, Constants.StartOfFollowingPayrollCalendar.AddDays(-1))
				: IsStudentLoanDeductableAndInRange(entity, payslip.GetEstimatedPayDate());
		}

		internal static bool IsStudentLoanDeductableAndInRange(this IPayslipOrEmployee entity, DateTime date)
		{
			// A single date becomes a range whose two ends are equal.
			return IsStudentLoanDeductableAndInRange(entity, date, date);
		}

		private static bool IsStudentLoanDeductableAndInRange(this IPayslipOrEmployee entity, DateTime fromDate, DateTime toDate)
		{
			// The test is an overlap check: a missing start or stop date is open-ended. A stop
			// date one day before a pay date gives false for that date, but true for the
			// whole-year range if the stop date falls inside the year.
			return (entity.StudentLoanPlan != StudentLoanPlan.NotApplicable) &&
				(!entity.StudentLoanStartDate.HasValue || (entity.StudentLoanStartDate.Value <= toDate)) &&
				(!entity.StudentLoanStopDate.HasValue || (entity.StudentLoanStopDate.Value >= fromDate));
		}

		/// <summary>
		/// Uses the same payslip choice and date range as the student loan check, applied to the
		/// postgraduate plan and its dates.
		/// </summary>
		public static bool IsPostgraduateLoanDeductableAndInRange(this IPayslipOrEmployee entity)
		{
			var payslip = entity as Payslip ?? (entity as Employee)?.GetMostRecentlyClosedPayslip();
			return (payslip == null) ? IsPostgraduateLoanDeductableAndInRange(entity, Constants.StartOfPayrollCalendar, Constants.StartOfFollowingPayrollCalendar.AddDays(-1))
				: IsPostgraduateLoanDeductableAndInRange(entity, payslip.GetEstimatedPayDate());
		}

		internal static bool IsPostgraduateLoanDeductableAndInRange(this IPayslipOrEmployee entity, DateTime date)
		{
			return IsPostgraduateLoanDeductableAndInRange(entity, date, date);
		}

		private static bool IsPostgraduateLoanDeductableAndInRange(this IPayslipOrEmployee entity, DateTime fromDate, DateTime toDate)
		{
			return (entity.PostgraduateLoanPlan != PostgraduateLoanPlan.NotApplicable) &&
				(!entity.PostgraduateLoanStartDate.HasValue || (entity.PostgraduateLoanStartDate.Value <= toDate)) &&
				(!entity.PostgraduateLoanStopDate.HasValue || (entity.PostgraduateLoanStopDate.Value >= fromDate));
		}
	}
}
