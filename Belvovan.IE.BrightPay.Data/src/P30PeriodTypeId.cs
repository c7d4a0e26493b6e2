/*
 * Long id constants for P30 period types: month or quarter.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class P30PeriodTypeId
	{
		public const long Month = 1;
		public const long Quarter = 2;
	}
}
