/*
 * Long id constants for repetition methods: this period only, until removed, or up to a limit.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class RepetitionMethodId
	{
		public const long ThisPeriodOnly = 1;
		public const long RepeatUntilManuallyRemoved = 2;
		public const long RepeatUpToAndIncluding = 3;
	}
}
