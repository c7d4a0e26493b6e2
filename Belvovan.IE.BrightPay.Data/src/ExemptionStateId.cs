/*
 * Long id constants, numbered 1 to 6, for PAYE and USC exemption states, with NotApplicable as 1.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class ExemptionStateId
	{
		public const long NotApplicable = 1;
		public const long PayeExempt = 2;
		public const long UscExempt = 3;
		public const long PayeAndUscExempt = 4;
		public const long PayeExclusion = 5;
		public const long PayeExclusionWithE101 = 6;
	}
}
