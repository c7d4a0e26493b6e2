using System;
using System.Collections.Generic;
using Belvovan.UK.Workings;
using Xunit;

namespace Belvovan.UK.Workings.Tests
{
    // Expected figures are worked by hand from HMRC's 2025/26 rates and thresholds for employers:
    // personal allowance 12,570 (code 1257L); rest of UK bands 20% to 37,700, 40% to 125,140;
    // Scottish bands 19% to 2,827, 20% to 14,921, 21% to 31,092; NI monthly LEL 542, PT 1,048,
    // ST 417, UEL/UST 4,189 (annual 6,500 / 12,570 / 5,000 / 50,270), employee 8% then 2%,
    // employer 15% (0% to the UST for category M); student loan plan 2 9% over 28,470 a year,
    // postgraduate loan 6% over 21,000 a year. Free pay follows HMRC's pay adjustment tables (Table
    // A): a code's remainder below 500 gives (r*10+9)/12 rounded up to the penny a month and each
    // full 500 adds 416.67; tax is on taxable pay rounded down to the pound, capped at 50% of pay.
    public class Payslip2025Tests
    {
        // A payslip as the calculator reads and writes it (the program's own is 028's Payslip).
        class Payslip : IDirectorPayslip
        {
            public PeriodType PeriodType { get; set; } = PeriodType.Month;
            public int PeriodNumber { get; set; } = 1;
            public bool IsWeek53 { get; set; }
            public string TaxCode { get; set; } = "1257L";
            public CalculationBasis CalculationBasis { get; set; }
            public decimal AdditionalPreviousTax { get; set; }
            public decimal TaxablePay { get; set; }
            public decimal CumulativeTax { get; set; }
            public decimal CumulativeTaxablePay { get; set; }
            public decimal FreePay { get; set; }
            public decimal TaxBeforeRegulatoryLimit { get; set; }
            public decimal Tax { get; set; }
            public NationalInsuranceTable NationalInsuranceTable { get; set; }
            public bool IsExemptFromEmployerContribution { get; set; }
            public decimal NicablePay { get; set; }
            public decimal EarningsToLel { get; set; }
            public decimal EarningsFromLelToPt { get; set; }
            public decimal EarningsFromPtToUel { get; set; }
            public decimal EarningsFromLelToSt { get; set; }
            public decimal EarningsFromStToUst { get; set; }
            public decimal EmployeeNIContribution { get; set; }
            public decimal EmployerNIContribution { get; set; }
            public decimal EmployeeNIRefund { get; set; }
            public decimal EmployeeNIContributionMinusRefund { get; set; }
            public decimal CumulativeTerminationAwards { get; set; }
            public decimal CumulativeSportingTestimonialPayments { get; set; }
            public decimal CumulativeEmployerNIClass1aContribution { get; set; }
            public decimal EmployerNIClass1aContribution { get; set; }
            public bool IsStudentLoanPlan1 { get; set; }
            public bool IsStudentLoanPlan2 { get; set; }
            public bool IsStudentLoanPlan4 { get; set; }
            public decimal StudentLoanDeduction { get; set; }
            public bool IsPostgraduateLoan { get; set; }
            public decimal PostgraduateLoanDeduction { get; set; }
            public MinimumWageCategory MinimumWageCategory { get; set; }
            public DateTime EstimatedPayDate { get; set; }
            public bool IsTreatedAsDirector { get; set; }
            public DateTime? DirectorStartDate { get; set; }
            public DateTime? DirectorEndDate { get; set; }
            public Dictionary<NationalInsuranceTable, decimal> NicablePayToDate { get; set; }
            public decimal EarningsToLelToDate { get; set; }
            public decimal EarningsFromLelToPtToDate { get; set; }
            public decimal EarningsFromPtToUelToDate { get; set; }
            public decimal EarningsFromLelToStToDate { get; set; }
            public decimal EarningsFromStToUstToDate { get; set; }
            public decimal EmployeeNIContributionToDate { get; set; }
            public decimal EmployerNIContributionToDate { get; set; }
            public IEnumerable<INationalInsuranceTableSummary> NationalInsuranceTableSummaries { get; set; }
        }

        class Summary : INationalInsuranceTableSummary
        {
            public NationalInsuranceTable NationalInsuranceTable { get; set; }
            public decimal EarningsToLel { get; set; }
            public decimal EarningsFromLelToPt { get; set; }
            public decimal EarningsFromPtToUel { get; set; }
            public decimal EarningsFromLelToSt { get; set; }
            public decimal EarningsFromStToUst { get; set; }
            public decimal EmployeeContribution { get; set; }
            public decimal EmployerContribution { get; set; }
            public int Order { get; set; }
            public void Delete() { }
        }

        static Payslip Calculate(Payslip payslip)
        {
            payslip.Calculate();
            return payslip;
        }

        [Fact]
        public void MonthlyPayslipsGiveHmrcTaxNiAndLoanFigures()
        {
            // Month 1, cumulative, 1257L, category A, plan 2, pay 3,000.
            var a = Calculate(new Payslip { TaxablePay = 3000, CumulativeTaxablePay = 3000, NicablePay = 3000, NationalInsuranceTable = NationalInsuranceTable.A, IsStudentLoanPlan2 = true });
            Assert.Equal(1048.26M, a.FreePay);               // 257: 2579/12 = 214.92, + 2 x 416.67
            Assert.Equal(390.20M, a.Tax);                    // (3,000 - 1,048.26 = 1,951) x 20%
            Assert.Equal(542M, a.EarningsToLel);
            Assert.Equal(506M, a.EarningsFromLelToPt);       // 1,048 - 542
            Assert.Equal(1952M, a.EarningsFromPtToUel);      // 3,000 - 1,048
            Assert.Equal(156.16M, a.EmployeeNIContribution); // 1,952 x 8%
            Assert.Equal(2583M, a.EarningsFromStToUst);      // 3,000 - 417
            Assert.Equal(387.45M, a.EmployerNIContribution); // 2,583 x 15%
            Assert.Equal(56M, a.StudentLoanDeduction);       // (3,000 - 2,372.50) x 9% = 56.47
            Assert.Equal(0M, a.PostgraduateLoanDeduction);

            // Month 6, cumulative: 30,000 to date less 6 x 1,048.26 is 23,710; 18,850 (half of
            // 37,700) at 20% and 4,860 at 40% is 5,714, less 4,700 already paid.
            var cumulative = Calculate(new Payslip { PeriodNumber = 6, TaxablePay = 5000, CumulativeTaxablePay = 30000, CumulativeTax = 4700 });
            Assert.Equal(1014.00M, cumulative.Tax);

            // Month 1, pay 4,660: 3,611 taxable; the basic rate band ends at 3,142 (37,700 / 12
            // rounded up), so 3,142 at 20% = 628.40 and 469 at 40% = 187.60.
            var higher = Calculate(new Payslip { TaxablePay = 4660, CumulativeTaxablePay = 4660 });
            Assert.Equal(816.00M, higher.Tax);

            // Month 1 basis in month 6: the to-date figures are left out, so as in month 1.
            var periodOne = Calculate(new Payslip { PeriodNumber = 6, CalculationBasis = CalculationBasis.PeriodOne, TaxablePay = 3000, CumulativeTaxablePay = 18000, CumulativeTax = 1000 });
            Assert.Equal(390.20M, periodOne.Tax);

            // Scottish S1257L, month 12: 36,000 less 12 x 1,048.26 is 23,420; 2,827 at 19% =
            // 537.13, 12,094 at 20% = 2,418.80, 8,499 at 21% = 1,784.79, less 4,345 paid.
            var scottish = Calculate(new Payslip { TaxCode = "S1257L", PeriodNumber = 12, TaxablePay = 3000, CumulativeTaxablePay = 36000, CumulativeTax = 4345 });
            Assert.Equal(395.72M, scottish.Tax);

            // K1000, month 1: 500: 5009/12 = 417.42, + 416.67 is added to pay; (300 + 834.09 =
            // 1,134) x 20% = 226.80, held to half of the 300 paid.
            var k = Calculate(new Payslip { TaxCode = "K1000", TaxablePay = 300, CumulativeTaxablePay = 300 });
            Assert.Equal(-834.09M, k.FreePay);
            Assert.Equal(226.80M, k.TaxBeforeRegulatoryLimit);
            Assert.Equal(150.00M, k.Tax);

            // Category M (under 21), BR, postgraduate loan, pay 5,000.
            var m = Calculate(new Payslip { TaxCode = "BR", TaxablePay = 5000, CumulativeTaxablePay = 5000, NicablePay = 5000, NationalInsuranceTable = NationalInsuranceTable.M, IsPostgraduateLoan = true });
            Assert.Equal(1000.00M, m.Tax);                   // 5,000 x 20%
            Assert.Equal(267.50M, m.EmployeeNIContribution); // 3,141 x 8% = 251.28, + 811 x 2% = 16.22
            Assert.Equal(3772M, m.EarningsFromStToUst);      // 4,189 - 417
            Assert.Equal(121.65M, m.EmployerNIContribution); // 0% to 4,189, then 811 x 15%
            Assert.Equal(195M, m.PostgraduateLoanDeduction); // (5,000 - 1,750) x 6%
            Assert.Equal(0M, m.StudentLoanDeduction);
        }

        [Fact]
        public void DirectorNiIsWorkedOnAnnualBandsLessWhatWasPaid()
        {
            // Director all year, category A, 60,000 to date (55,000 before this 5,000). Employee:
            // 37,700 (12,570 to 50,270) x 8% = 3,016.00, + 9,730 x 2% = 194.60, less 3,110.60 paid.
            // Employer: 55,000 over 5,000 x 15% = 8,250.00, less 7,500.00 paid.
            var summary = new Summary { NationalInsuranceTable = NationalInsuranceTable.A };
            var payslip = Calculate(new Payslip
            {
                PeriodNumber = 12, TaxablePay = 5000, CumulativeTaxablePay = 60000, NicablePay = 5000, IsTreatedAsDirector = true,
                NicablePayToDate = new Dictionary<NationalInsuranceTable, decimal> { { NationalInsuranceTable.A, 60000 } },
                EarningsToLelToDate = 6500, EarningsFromLelToPtToDate = 6070, EarningsFromPtToUelToDate = 37700, EarningsFromStToUstToDate = 45270,
                EmployeeNIContributionToDate = 3110.60M, EmployerNIContributionToDate = 7500, NationalInsuranceTableSummaries = new[] { summary }
            });

            Assert.Equal(100.00M, payslip.EmployeeNIContribution);
            Assert.Equal(750.00M, payslip.EmployerNIContribution);
            Assert.Equal(0M, payslip.EarningsFromPtToUel);
            Assert.Equal(37700M, summary.EarningsFromPtToUel);
            Assert.Equal(45270M, summary.EarningsFromStToUst);
            Assert.Equal(3210.60M, summary.EmployeeContribution);
            Assert.Equal(8250.00M, summary.EmployerContribution);

            // The same director in an investment zone (D): employer 0% to 25,000, then 35,000 x
            // 15% = 5,250.00, less 4,500.00 paid.
            var zone = Calculate(new Payslip
            {
                PeriodNumber = 12, TaxablePay = 5000, CumulativeTaxablePay = 60000, NicablePay = 5000, IsTreatedAsDirector = true, NationalInsuranceTable = NationalInsuranceTable.D,
                NicablePayToDate = new Dictionary<NationalInsuranceTable, decimal> { { NationalInsuranceTable.D, 60000 } },
                EarningsFromStToUstToDate = 20000, EmployerNIContributionToDate = 4500,
                NationalInsuranceTableSummaries = new[] { new Summary { NationalInsuranceTable = NationalInsuranceTable.D } }
            });
            Assert.Equal(750.00M, zone.EmployerNIContribution);
        }
    }
}
