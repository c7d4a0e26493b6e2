using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Xunit;

namespace Belvovan.IE.Workings.Tests
{
    /// <summary>
    /// Expected figures are worked out by hand from Constants (2026): PAYE 20% up to the cut-off
    /// point and 40% above, single person's cut-off point 44000 and credits 4000; USC 0.5% to
    /// 12012, 2% to 28700, 3% to 70044, 8% above; PRSI subclasses and rates from Constants.Prsi.
    /// </summary>
    public class CalculatorTests
    {
        static DateTime Date(int year, int month, int day) => new DateTime(year, month, day, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Month 3 (paid 27 March), cumulative basis, 4000 a month.
        /// PAYE to date (3/12): cut-off 11000, credit 1000; 11000 @ 20% + 1000 @ 40% − 1000 =
        /// 1600.00. After 2 months: 7333.33 @ 20% + 666.67 @ 40% − 666.67 = 1066.67, so 533.33 now.
        /// USC to date: cut-offs 3003, 7175, 17511; 3003 @ 0.5% + 4172 @ 2% + 4825 @ 3% = 243.205,
        /// 243.20 to the even cent. After 2 months: 2002 @ 0.5% + 2781.33 @ 2% + 3216.67 @ 3% =
        /// 162.14, so 81.06 now.
        /// PRSI monthly: 4000 is above 2392, subclass A1: 4.2% = 168.00 employee, 11.25% = 450.00
        /// employer.
        /// </summary>
        [Fact]
        public void MonthlyCumulativePayslipIsCalculatedWithWorkings()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            var payslip = new TestPayslip
            {
                PeriodType = PeriodType.Month,
                CalculationBasis = CalculationBasis.Cumulative,
                PeriodNumber = 3,
                RelativePeriodNumber = 3,
                PayDate = Date(2026, 3, 27),
                PreCumulativePayeablePay = 8000M,
                PayeAlreadyPaid = 1066.67M,
                PreCumulativeUscablePay = 8000M,
                UscAlreadyPaid = 162.14M,
                IsRecordingStepByStepInstructions = true
            }.WithPay(4000M);

            Calculator.Calculate(payslip);

            Assert.Equal(533.33M, payslip.Paye);
            Assert.Equal(81.06M, payslip.Usc);
            Assert.Equal(168.00M, payslip.EmployeePrsi);
            Assert.Equal(450.00M, payslip.EmployerPrsi);
            Assert.Equal("A1", payslip.EmployeePrsiSubclassName);
            Assert.Equal("A1", payslip.EmployerPrsiSubclassName);
            Assert.Equal(0M, payslip.Asc);

            Assert.Equal(
                new[] { "Pay As You Earn (PAYE)", "Universal Social Charge (USC)", "Employee Pay Related Social Insurance (PRSI)", "Employer Pay Related Social Insurance (PRSI)" },
                payslip.StepByStepInstructionSets.Select(e => e.Title));
            var usc = payslip.StepByStepInstructionSets[1].Instructions;
            Assert.Equal("€17,511.00", usc.Single(e => e.Description == "USC cut off point 3 to date").Result.Value);
            Assert.Equal(new[] { "3,003.00 @ 0.5%", "4,172.00 @ 2%", "4,825.00 @ 3%" }, usc.Where(e => e.Description.Contains(" @ ")).Select(e => e.Description));
            Assert.Equal("Total USC due", usc.Last().Description);
            Assert.Equal("€81.06", usc.Last().Result.Value);
        }

        /// <summary>
        /// Weekly pay of 1000. Week 1 basis uses only this week's figures (44000 / 52 = 846.15,
        /// 4000 / 52 = 76.92): 846.15 @ 20% + 153.85 @ 40% − 76.92 = 153.85, whatever was paid
        /// before; a fortnight doubles them. Week 53 puts a cumulative payslip on week 1 basis.
        /// Emergency basis gives no credit and the cut-off point 44000 / 364 × 7 = 846.16 for four
        /// weeks only (846.16 @ 20% + 153.84 @ 40% = 230.77), then none (1000 @ 40%), and none
        /// without a PPS number; USC is 8% of 1000 = 80.
        /// </summary>
        [Fact]
        public void PayeFollowsTheCalculationBasis()
        {
            var weekOne = new TestPayslip { PeriodType = PeriodType.Week, CalculationBasis = CalculationBasis.PeriodOne, PeriodNumber = 20, PayeAlreadyPaid = 999M, PayDate = Date(2026, 5, 15) }.WithPay(1000M);
            Calculator.Calculate(weekOne);
            Assert.Equal(153.85M, weekOne.Paye);

            var fortnight = new TestPayslip { PeriodType = PeriodType.Fortnight, CalculationBasis = CalculationBasis.PeriodOne, InsurableWeeks = 2, PayDate = Date(2026, 5, 15) }.WithPay(2000M);
            Calculator.Calculate(fortnight);
            Assert.Equal(307.70M, fortnight.Paye);

            var week53 = new TestPayslip { PeriodType = PeriodType.Week, CalculationBasis = CalculationBasis.Cumulative, PeriodNumber = 53, IsWeek53 = true, PreCumulativePayeablePay = 52000M, PayeAlreadyPaid = 8000M, PayDate = Date(2026, 12, 31) }.WithPay(1000M);
            Calculator.Calculate(week53);
            Assert.Equal(153.85M, week53.Paye);

            var emergency = new TestPayslip { PeriodType = PeriodType.Week, CalculationBasis = CalculationBasis.Emergency, RelativePeriodNumber = 2, PayDate = Date(2026, 5, 15) }.WithPay(1000M);
            Calculator.Calculate(emergency);
            Assert.Equal(230.77M, emergency.Paye);
            Assert.Equal(80.00M, emergency.Usc);

            // One emergency week already used in a previous employment leaves weeks 1 to 3.
            emergency.RelativePeriodNumber = 4;
            emergency.PreviousEmploymentEmergencyWeeks = 1;
            Calculator.Calculate(emergency);
            Assert.Equal(400.00M, emergency.Paye);

            emergency.RelativePeriodNumber = 1;
            emergency.PpsNumber = null;
            Calculator.Calculate(emergency);
            Assert.Equal(400.00M, emergency.Paye);
        }

        /// <summary>
        /// An exclusion order takes away PAYE and USC, but not on Emergency basis.
        /// </summary>
        [Fact]
        public void ExclusionOrderRemovesPayeAndUscExceptOnEmergencyBasis()
        {
            var payslip = new TestPayslip { PeriodType = PeriodType.Week, CalculationBasis = CalculationBasis.PeriodOne, HasPayeExclusionOrder = true, PayDate = Date(2026, 5, 15) }.WithPay(1000M);
            Calculator.Calculate(payslip);
            Assert.Equal(0M, payslip.Paye);
            Assert.Equal(0M, payslip.Usc);
            Assert.Equal(42.00M, payslip.EmployeePrsi);

            payslip.CalculationBasis = CalculationBasis.Emergency;
            Calculator.Calculate(payslip);
            Assert.Equal(230.77M, payslip.Paye);
            Assert.Equal(80.00M, payslip.Usc);
        }

        /// <summary>
        /// Weekly USC cut-off points on week 1 basis: 12012 / 52 = 231.00, 28700 / 52 = 551.92,
        /// 70044 / 52 = 1347.00. Pay on a cut-off point stays in the lower band; 100 more is
        /// charged at the next rate. With only the first cut-off point (reduced rate), all pay above
        /// it is charged at 2%.
        /// </summary>
        [Theory]
        [InlineData(231.00, true, 1.16)]    // 231 @ 0.5% = 1.155
        [InlineData(331.00, true, 3.16)]    // 1.155 + 100 @ 2%
        [InlineData(551.92, true, 7.57)]    // 1.155 + 320.92 @ 2% = 7.5734
        [InlineData(651.92, true, 10.57)]   // 7.5734 + 100 @ 3%
        [InlineData(1347.00, true, 31.43)]  // 7.5734 + 795.08 @ 3% = 31.4258
        [InlineData(1447.00, true, 39.43)]  // 31.4258 + 100 @ 8%
        [InlineData(1447.00, false, 25.48)] // 1.155 + 1216 @ 2% = 25.475
        public void UscBandBoundaries(decimal pay, bool hasThreeCutOffPoints, decimal expectedUsc)
        {
            var payslip = new TestPayslip { PeriodType = PeriodType.Week, CalculationBasis = CalculationBasis.PeriodOne, PayDate = Date(2026, 5, 15) };
            if (!hasThreeCutOffPoints)
            {
                payslip.AnnualUscCutOffPoint2 = null;
                payslip.AnnualUscCutOffPoint3 = null;
            }
            payslip.WithPay(pay);

            Calculator.Calculate(payslip);

            Assert.Equal(expectedUsc, payslip.Usc);
        }

        /// <summary>
        /// Class A subclasses (Constants.Prsi, list to 30 September 2026): below 38 a week J0 (0,
        /// employer 0.7%); 38–352 A0 (employer 9%); above 352 to 424 AX (4.2%, less the PRSI credit
        /// 12 − (pay − 352.01) / 6, employer 9%); above 424 to 552 AL (4.2%, 9%); above 552 A1
        /// (4.2%, 11.25%). Monthly bands: A0 to 1525, AX to 1837, AL to 2392 (credit 52 − (pay −
        /// 1525.01) / 6). From 1 October: A1 4.35% and 11.4%.
        /// </summary>
        [Theory]
        [InlineData(PeriodType.Week, 37.99, "2026-05-15", "J0", 0.00, 0.27)]
        [InlineData(PeriodType.Week, 38.00, "2026-05-15", "A0", 0.00, 3.42)]
        [InlineData(PeriodType.Week, 352.00, "2026-05-15", "A0", 0.00, 31.68)]
        [InlineData(PeriodType.Week, 352.01, "2026-05-15", "AX", 2.78, 31.68)]   // 14.78 − credit 12.00
        [InlineData(PeriodType.Week, 360.00, "2026-05-15", "AX", 4.45, 32.40)]   // 15.12 − credit 10.67
        [InlineData(PeriodType.Week, 424.00, "2026-05-15", "AX", 17.81, 38.16)]  // credit 12 − 12.00 = 0
        [InlineData(PeriodType.Week, 424.01, "2026-05-15", "AL", 17.81, 38.16)]
        [InlineData(PeriodType.Week, 552.00, "2026-05-15", "AL", 23.18, 49.68)]
        [InlineData(PeriodType.Week, 552.01, "2026-05-15", "A1", 23.18, 62.10)]
        [InlineData(PeriodType.Week, 600.00, "2026-10-02", "A1", 26.10, 68.40)]
        [InlineData(PeriodType.Month, 1600.00, "2026-05-29", "AX", 27.70, 144.00)] // 67.20 − credit 39.50
        [InlineData(PeriodType.Month, 2392.00, "2026-05-29", "AL", 100.46, 215.28)]
        [InlineData(PeriodType.Month, 2392.01, "2026-05-29", "A1", 100.46, 269.10)]
        public void PrsiSubclassBoundariesAndEmployerPrsi(PeriodType periodType, decimal pay, string payDate, string subclass, decimal employeePrsi, decimal employerPrsi)
        {
            var payslip = new TestPayslip { PeriodType = periodType, CalculationBasis = CalculationBasis.PeriodOne, PayDate = DateTime.Parse(payDate, CultureInfo.InvariantCulture) }.WithPay(pay);

            Calculator.Calculate(payslip);

            Assert.Equal(subclass, payslip.EmployeePrsiSubclassName);
            Assert.Equal(employeePrsi, payslip.EmployeePrsi);
            Assert.Equal(employerPrsi, payslip.EmployerPrsi);
        }

        /// <summary>
        /// A fortnight with two insurable weeks is banded on the weekly income: 1200 is 600 a
        /// week, A1, so 4.2% and 11.25% of the whole 1200. With one insurable week 1200 is still A1
        /// but with no insurable weeks the income counts as nil, which is J0.
        /// </summary>
        [Fact]
        public void PrsiIsBandedPerInsurableWeek()
        {
            var payslip = new TestPayslip { PeriodType = PeriodType.Fortnight, CalculationBasis = CalculationBasis.PeriodOne, InsurableWeeks = 2, PayDate = Date(2026, 5, 15) }.WithPay(1200M);
            Calculator.Calculate(payslip);
            Assert.Equal("A1", payslip.EmployeePrsiSubclassName);
            Assert.Equal(50.40M, payslip.EmployeePrsi);
            Assert.Equal(135.00M, payslip.EmployerPrsi);

            payslip.InsurableWeeks = 0;
            Calculator.Calculate(payslip);
            Assert.Equal("J0", payslip.EmployeePrsiSubclassName);
            Assert.Equal(0M, payslip.EmployeePrsi);
        }

        /// <summary>
        /// ASC for the single scheme (PostJuly2013Scheme = SpsScheme), month 1: cut-offs 34500 / 12
        /// = 2875 and 60000 / 12 = 5000; 6000 gives 2125 @ 3.33% + 1000 @ 3.5% = 105.76, which
        /// comes off PAYE-able and employer PRSI-able pay but not USC-able pay.
        /// </summary>
        [Fact]
        public void AscIsChargedToDateAndReducesPayeablePay()
        {
            var payslip = new TestPayslip { PeriodType = PeriodType.Month, CalculationBasis = CalculationBasis.Cumulative, PayrollAscCalculationMethod = AscCalculationMethod.PostJuly2013Scheme, AscablePay = 6000M, PayDate = Date(2026, 1, 30) }.WithPay(6000M);

            Calculator.Calculate(payslip);

            Assert.Equal(105.76M, payslip.Asc);
            Assert.Equal(5894.24M, payslip.PayeablePay);
            Assert.Equal(5894.24M, payslip.EmployerPrsiablePay);
            Assert.Equal(6000M, payslip.UscablePay);
        }

        /// <summary>
        /// Period figures come from annual ones by 52 for weekly-based pay and 12 for monthly pay,
        /// and back; a missing second cut-off point stays missing. 100 a week is 433.33 a month.
        /// </summary>
        [Fact]
        public void PeriodAndAnnualFiguresConvertByPeriodType()
        {
            var weekly = new TestPayslip { PeriodType = PeriodType.Fortnight, AnnualUscCutOffPoint2 = null }.WithPay(0M);
            Assert.Equal(846.15M, weekly.PeriodPayeCutOffPoint);
            Assert.Equal(76.92M, weekly.PeriodPayeCredit);
            Assert.Null(weekly.PeriodUscCutOffPoint2);

            var monthly = new TestPayslip { PeriodType = PeriodType.Month }.WithPay(0M);
            Assert.Equal(3666.67M, monthly.PeriodPayeCutOffPoint);
            Assert.Equal(2391.67M, monthly.PeriodUscCutOffPoint2);

            monthly.PeriodPayeCredit = 400M;
            Calculator.CalculateAnnualPayeCredit(monthly);
            Assert.Equal(4800M, monthly.AnnualPayeCredit);

            Assert.Equal(433.33M, Calculator.ConvertPeriodAmount(100M, PeriodType.Week, PeriodType.Month, false));
            Assert.Equal(100M * 52 / 12, Calculator.ConvertPeriodAmount(100M, PeriodType.Week, PeriodType.Month, true));
        }
    }
}
