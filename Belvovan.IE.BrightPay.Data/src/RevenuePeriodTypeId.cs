/*
 * Long id constants for revenue period types: week, month or year.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class RevenuePeriodTypeId
	{
		public const long Week = 1;
		public const long Month = 2;
		public const long Year = 3;
	}
}
