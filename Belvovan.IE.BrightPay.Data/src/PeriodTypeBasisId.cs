/*
 * Long id constants for period type bases: weekly, monthly or yearly.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class PeriodTypeBasisId
	{
		public const long Weekly = 1;
		public const long Monthly = 2;
		public const long Yearly = 3;
	}
}
