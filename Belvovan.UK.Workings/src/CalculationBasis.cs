/*
 * The two calculation bases a payslip can carry: cumulative or period one.
 */
namespace Belvovan.UK.Workings {
    public enum CalculationBasis {
        Cumulative,
        PeriodOne,
    }
}
