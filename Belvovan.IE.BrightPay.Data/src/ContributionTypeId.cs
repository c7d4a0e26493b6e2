/*
 * Long id constants telling whether a contribution is an amount or a percentage.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class ContributionTypeId
	{
		public const long Amount = 1;
		public const long Percentage = 2;
	}
}
