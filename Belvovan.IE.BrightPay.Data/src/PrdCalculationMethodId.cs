/*
 * Long id constants, numbered 1 to 5, for PRD calculation methods, with NotApplicable as 1.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class PrdCalculationMethodId
	{
		public const long NotApplicable = 1;
		public const long Standard = 2;
		public const long TwoPointFivePercent = 3;
		public const long TenPercent = 4;
		public const long TenPointFivePercent = 5;
	}
}
