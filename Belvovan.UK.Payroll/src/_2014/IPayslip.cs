/*
 * Payslip contract for the tax and NI calculation. Getter-only members supply the inputs: period,
 * week 53 flag, tax code, basis, pay, previous tax, table, exemption and student loan flag.
 * Setter-only members receive the results: free pay, tax, banded earnings, contributions, refund
 * and student loan deduction. Results cannot be read back through this interface, and inputs
 * cannot be assigned through it.
 */
namespace Belvovan.UK.Payroll._2014
{
    public interface IPayslip
    {
        #region " Properties "

        PeriodType PeriodType { get; }

        int PeriodNumber { get; }

        bool IsWeek53 { get; }

        string TaxCode { get; }

        CalculationBasis CalculationBasis { get; }

        decimal AdditionalPreviousTax { get; }

        decimal TaxablePay { get; }

        decimal CumulativeTax { get; }

        decimal CumulativeTaxablePay { get; }

        decimal FreePay { set; }

        decimal Tax { set; }

        NationalInsuranceTable NationalInsuranceTable { get; }

        bool IsExemptFromEmployerContribution { get; }

        decimal NicablePay { get; }

        decimal EarningsToLel { set; }

        decimal EarningsFromLelToSt { set; }

        decimal EarningsFromStToPt { set; }

        decimal EarningsFromPtToUap { set; }

        decimal EarningsFromUapToUel { set; }

        decimal EmployeeNIContribution { set; }

        decimal EmployerNIContribution { set; }

        decimal EmployeeNIRefund { set; }

        decimal EmployeeNIContributionMinusRefund { set; }

        bool IsStudentLoanDeductable { get; }

        decimal StudentLoanDeduction { set; }
        #endregion
    }
}
