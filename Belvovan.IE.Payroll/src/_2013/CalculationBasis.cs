/*
 * Three calculation bases a payslip reports through its PayrollCalculationBasis property.
 */
namespace Belvovan.IE.Payroll._2013 {
    public enum CalculationBasis {
        Cumulative,
        PeriodOne,
        Emergency,
    }
}
