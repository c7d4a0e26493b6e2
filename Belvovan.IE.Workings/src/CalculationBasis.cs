/*
 * Lists the three bases a payslip or employee calculation can use.
 */
namespace Belvovan.IE.Workings
{
	public enum CalculationBasis
	{
		Cumulative,
		PeriodOne,
		Emergency
	}
}
