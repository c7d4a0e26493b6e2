/*
 * Calculation basis choices; the first, Cumulative, is the zero default.
 */
namespace Belvovan.UK.Payroll._2016
{
    public enum CalculationBasis
    {
        Cumulative,
        PeriodOne
    }
}
