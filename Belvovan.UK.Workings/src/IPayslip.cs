/*
 * The payslip contract for tax, National Insurance, student loan, postgraduate loan and minimum
 * wage workings. Getters supply the inputs, such as the period, tax code, cumulative figures,
 * National Insurance table and loan plan flags. Set-only members receive the results, such as free
 * pay, tax, band earnings, contributions, refunds, Class 1A and loan deductions. A calculation
 * cannot read those results back through this interface, so it must keep its own intermediate
 * values.
 */
using System;

namespace Belvovan.UK.Workings {
    public interface IPayslip {
        PeriodType PeriodType { get; }
        Int32 PeriodNumber { get; }
        Boolean IsWeek53 { get; }
        String TaxCode { get; }
        CalculationBasis CalculationBasis { get; }
        Decimal AdditionalPreviousTax { get; }
        Decimal TaxablePay { get; }
        Decimal CumulativeTax { get; }
        Decimal CumulativeTaxablePay { get; }
        Decimal FreePay { set; }
        Decimal TaxBeforeRegulatoryLimit { set; }
        Decimal Tax { set; }
        NationalInsuranceTable NationalInsuranceTable { get; }
        Boolean IsExemptFromEmployerContribution { get; }
        Decimal NicablePay { get; }
        Decimal EarningsToLel { set; }
        Decimal EarningsFromLelToPt { set; }
        Decimal EarningsFromPtToUel { set; }
        Decimal EarningsFromLelToSt { set; }
        Decimal EarningsFromStToUst { set; }
        Decimal EmployeeNIContribution { set; }
        Decimal EmployerNIContribution { set; }
        Decimal EmployeeNIRefund { set; }
        Decimal EmployeeNIContributionMinusRefund { set; }
        Decimal CumulativeTerminationAwards { get; }
        Decimal CumulativeSportingTestimonialPayments { get; }
        Decimal CumulativeEmployerNIClass1aContribution { get; }
        Decimal EmployerNIClass1aContribution { set; }
        Boolean IsStudentLoanPlan1 { get; }
        Boolean IsStudentLoanPlan2 { get; }
        Boolean IsStudentLoanPlan4 { get; }
        Decimal StudentLoanDeduction { set; }
        Boolean IsPostgraduateLoan { get; }
        Decimal PostgraduateLoanDeduction { set; }
        MinimumWageCategory MinimumWageCategory { get; }
        DateTime EstimatedPayDate { get; }
    }
}
