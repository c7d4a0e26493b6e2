/*
 * Long id constants for calculation bases: cumulative, week one and emergency.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class CalculationBasisId
	{
		public const long Cumulative = 1;
		public const long WeekOne = 2;
		public const long Emergency = 3;
	}
}
