using System;
using System.Collections.Generic;
using Belvovan.UK.Payroll._2016;
using Xunit;

namespace Belvovan.UK.Payroll.Tests
{
    // Expected figures are worked by hand from HMRC's 2016/17 rates and thresholds for employers:
    // personal allowance 11,000 (code 1100L); basic rate 20% to 32,000 (the Scottish rate that year
    // left Scottish taxpayers on the same bands); NI monthly LEL 486, PT 672, ST 676, UEL 3,583,
    // employee 12% from the PT to the UEL, employer 13.8% from the ST; student loan plan 1 9% over
    // 17,495 a year. Free pay follows HMRC's 2016/17 pay adjustment tables (Table A, month 1).
    public class Payslip2016Tests
    {
        // A payslip as the 2016/17 calculator reads and writes it.
        class Payslip : IDirectorPayslip
        {
            public PeriodType PeriodType { get; set; } = PeriodType.Month;
            public int PeriodNumber { get; set; } = 1;
            public bool IsWeek53 { get; set; }
            public string TaxCode { get; set; }
            public CalculationBasis CalculationBasis { get; set; }
            public decimal AdditionalPreviousTax { get; set; }
            public decimal TaxablePay { get; set; }
            public decimal CumulativeTax { get; set; }
            public decimal CumulativeTaxablePay { get; set; }
            public decimal FreePay { get; set; }
            public decimal Tax { get; set; }
            public NationalInsuranceTable NationalInsuranceTable { get; set; }
            public bool IsExemptFromEmployerContribution { get; set; }
            public decimal NicablePay { get; set; }
            public decimal EarningsToLel { get; set; }
            public decimal EarningsFromLelToPt { get; set; }
            public decimal EarningsFromPtToSt { get; set; }
            public decimal EarningsFromStToUel { get; set; }
            public decimal EmployeeNIContribution { get; set; }
            public decimal EmployerNIContribution { get; set; }
            public decimal EmployeeNIRefund { get; set; }
            public decimal EmployeeNIContributionMinusRefund { get; set; }
            public bool IsStudentLoanPlan1 { get; set; }
            public bool IsStudentLoanPlan2 { get; set; }
            public decimal StudentLoanDeduction { get; set; }
            public MinimumWageCategory MinimumWageCategory { get; set; }
            public bool IsTreatedAsDirector { get; set; }
            public DateTime? DirectorStartDate { get; set; }
            public DateTime? DirectorEndDate { get; set; }
            public Dictionary<NationalInsuranceTable, decimal> NicablePayToDate { get; set; }
            public decimal EarningsToLelToDate { get; set; }
            public decimal EarningsFromLelToPtToDate { get; set; }
            public decimal EarningsFromPtToStToDate { get; set; }
            public decimal EarningsFromStToUelToDate { get; set; }
            public decimal EmployeeNIContributionToDate { get; set; }
            public decimal EmployerNIContributionToDate { get; set; }
            public IEnumerable<INationalInsuranceTableSummary> NationalInsuranceTableSummaries { get; set; }
        }

        class Summary : INationalInsuranceTableSummary
        {
            public NationalInsuranceTable NationalInsuranceTable { get; set; }
            public decimal EarningsToLel { get; set; }
            public decimal EarningsFromLelToPt { get; set; }
            public decimal EarningsFromPtToSt { get; set; }
            public decimal EarningsFromStToUel { get; set; }
            public decimal EmployeeContribution { get; set; }
            public decimal EmployerContribution { get; set; }
            public int Order { get; set; }
            public void Delete() { }
        }

        [Fact]
        public void MonthOnePayslipGivesHmrcTaxNiAndStudentLoan()
        {
            // Month 1, cumulative, category A, plan 1, pay 2,500; the Scottish code S1100L gives
            // the same tax.
            foreach (var taxCode in new[] { "1100L", "S1100L" })
            {
                var payslip = new Payslip { TaxCode = taxCode, TaxablePay = 2500, CumulativeTaxablePay = 2500, NicablePay = 2500, NationalInsuranceTable = NationalInsuranceTable.A, IsStudentLoanPlan1 = true };
                payslip.Calculate();

                Assert.Equal(917.43M, payslip.FreePay);               // 100: 1009/12 = 84.09, + 2 x 416.67
                Assert.Equal(316.40M, payslip.Tax);                   // (2,500 - 917.43 = 1,582) x 20%
                Assert.Equal(486M, payslip.EarningsToLel);
                Assert.Equal(186M, payslip.EarningsFromLelToPt);      // 672 - 486
                Assert.Equal(4M, payslip.EarningsFromPtToSt);         // 676 - 672
                Assert.Equal(1824M, payslip.EarningsFromStToUel);     // 2,500 - 676
                Assert.Equal(219.36M, payslip.EmployeeNIContribution); // 1,828 x 12%
                Assert.Equal(251.71M, payslip.EmployerNIContribution); // 1,824 x 13.8% = 251.712
                Assert.Equal(93M, payslip.StudentLoanDeduction);       // (2,500 - 1,457.91) x 9% = 93.79
            }
        }

        [Fact]
        public void Week53IsTaxedOnTheWeekOneBasis()
        {
            // Week 53, cumulative code 1100L, pay 500: HMRC has week 53 worked as week 1, so only
            // one week's free pay (19.41 + 2 x 96.16 = 211.73) and no year-to-date figures count.
            var payslip = new Payslip
            {
                TaxCode = "1100L", PeriodType = PeriodType.Week, PeriodNumber = 53, IsWeek53 = true, CalculationBasis = CalculationBasis.Cumulative,
                TaxablePay = 500, CumulativeTaxablePay = 26500, CumulativeTax = 3000, NicablePay = 500, NationalInsuranceTable = NationalInsuranceTable.A
            };
            payslip.Calculate();

            Assert.Equal(211.73M, payslip.FreePay);
            Assert.Equal(57.60M, payslip.Tax);                        // (500 - 211.73 = 288) x 20%
        }

        [Fact]
        public void DirectorNiIsWorkedOnAnnualBands()
        {
            // Director all year, category A, 20,000 to date and nothing paid before; annual LEL
            // 5,824, PT 8,060, ST 8,112. Employee 11,940 x 12%; employer 11,888 x 13.8% = 1,640.544.
            var summary = new Summary { NationalInsuranceTable = NationalInsuranceTable.A };
            var payslip = new Payslip
            {
                TaxCode = "1100L", PeriodNumber = 12, NicablePay = 20000, IsTreatedAsDirector = true, NationalInsuranceTableSummaries = new[] { summary },
                NicablePayToDate = new Dictionary<NationalInsuranceTable, decimal> { { NationalInsuranceTable.A, 20000 } }
            };
            payslip.Calculate();

            Assert.Equal(1432.80M, payslip.EmployeeNIContribution);
            Assert.Equal(1640.54M, payslip.EmployerNIContribution);
            Assert.Equal(5824M, summary.EarningsToLel);
            Assert.Equal(2236M, summary.EarningsFromLelToPt);
            Assert.Equal(52M, summary.EarningsFromPtToSt);
            Assert.Equal(11888M, summary.EarningsFromStToUel);
        }
    }
}
