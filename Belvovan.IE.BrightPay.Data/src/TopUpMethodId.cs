/*
 * Long id constants, numbered 1 to 4, for top-up methods, None being 1.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class TopUpMethodId
	{
		public const long None = 1;
		public const long FixedAmount = 2;
		public const long GrossPay = 3;
		public const long NetPay = 4;
	}
}
