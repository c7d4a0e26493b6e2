/*
 * Long id constants, numbered 1 to 3, for annual leave entitlement calculation methods.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class AnnualLeaveEntitlementCalculationMethodId
	{
		public const long NumberOfDaysPerYear = 1;
		public const long NumberOfDaysPerMonth = 2;
		public const long EightPercentOfHoursWorked = 3;


	}
}
