/*
 * Long id constants for how a payment is calculated: per period, daily or hourly.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class PaymentCalculationMethodId
	{
		public const long Periodly = 1;
		public const long Daily = 2;
		public const long Hourly = 3;
	}
}
