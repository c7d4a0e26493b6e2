/*
 * Turns a CalculationBasis value into its display text, which can be lower-cased.
 */
namespace Belvovan.IE.Payroll._2014
{
	public static class CalculationBasisExtensions
	{
		public static string AsString(this CalculationBasis value, bool toLower = false)
		{
			// Any value other than Cumulative or PeriodOne, including undefined ones, becomes
			// "Emergency".
			var text = value == CalculationBasis.Cumulative
				? "Cumulative"
				: value == CalculationBasis.PeriodOne
					? "Week/Month 1"
					: "Emergency";
			// ReSharper disable once ConvertIfStatementToReturnStatement
			if (toLower)
			{
				return text.ToLower();
			}
			return text;
		}
	}
}
