/*
 * Three calculation bases a payslip reports through its PayrollCalculationBasis property.
 */
namespace Belvovan.IE.Payroll._2014 {
    public enum CalculationBasis {
        Cumulative,
        PeriodOne,
        Emergency,
    }
}
