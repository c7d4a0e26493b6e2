/*
 * Payslip contract whose getters supply the inputs: period, tax code, basis, pay, table,
 * exemption, student loan plan flags and minimum wage category. Its setters take the results: free
 * pay, tax, earnings split at Lel, Pt, St and Uel, contributions, refund and student loan
 * deduction. Results cannot be read back through this interface, and plan 1 and plan 2 are
 * separate flags, so both may be true at once.
 */
namespace Belvovan.UK.Payroll._2016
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

        decimal EarningsFromLelToPt { set; }

        decimal EarningsFromPtToSt { set; }

        decimal EarningsFromStToUel { set; }

        decimal EmployeeNIContribution { set; }

        decimal EmployerNIContribution { set; }

        decimal EmployeeNIRefund { set; }

        decimal EmployeeNIContributionMinusRefund { set; }

        bool IsStudentLoanPlan1 { get; }

        bool IsStudentLoanPlan2 { get; }

        decimal StudentLoanDeduction { set; }

        MinimumWageCategory MinimumWageCategory { get; }

        #endregion
    }
}
