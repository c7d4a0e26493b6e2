using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Belvovan.IE.Payroll;
using Belvovan.IE.Payroll._2014;
using Xunit;

namespace Belvovan.IE.Payroll.Tests
{
    public class Payslip2014Tests
    {
        // A payslip as the 2014 calculator reads and writes it.
        class Payslip : IPayslip
        {
            public string PpsNumber { get; set; }
            public PrsiClass PayrollPrsiClass { get; set; }
            public PrdCalculationMethod PayrollPrdCalculationMethod { get; set; }
            public PrsiSubclass EmployeePrsiSubclass { get; set; }
            public string EmployeePrsiSubclassName { get; set; }
            public PrsiSubclass EmployerPrsiSubclass { get; set; }
            public string EmployerPrsiSubclassName { get; set; }
            public DateTime StartOfEmployerCalendar { get; set; }
            public DateTime PeriodStartDate { get; set; }
            public DateTime PeriodEndDate { get; set; }
            public int PeriodNumber { get; set; }
            public int RelativePeriodNumber { get; set; }
            public bool IsWeek53 { get; set; }
            public PeriodType PayrollPeriodType { get; set; }
            public CalculationBasis PayrollCalculationBasis { get; set; }
            public int UsedEmergencyPeriods { get; set; }
            public bool IsPayeExclusionOrder { get; set; }
            public bool IsE101 { get; set; }
            public bool IsExemptFromPaye { get; set; }
            public decimal PeriodPayeCredit { get; set; }
            public decimal AnnualPayeCredit { get; set; }
            public decimal PeriodPayeCutOffPoint { get; set; }
            public decimal AnnualPayeCutOffPoint { get; set; }
            public bool IsExemptFromUsc { get; set; }
            public decimal PeriodUscCutOffPoint1 { get; set; }
            public decimal? PeriodUscCutOffPoint2 { get; set; }
            public decimal AnnualUscCutOffPoint1 { get; set; }
            public decimal? AnnualUscCutOffPoint2 { get; set; }
            public decimal PayeablePay { get; set; }
            public decimal CumulativePayeablePay { get; set; }
            public decimal CumulativePayeablePayInThisEmployment { get; set; }
            public decimal UscablePay { get; set; }
            public decimal CumulativeUscablePay { get; set; }
            public decimal CumulativeUscablePayInThisEmployment { get; set; }
            public decimal ShareBasedRemuneration { get; set; }
            public decimal DirectorsFees { get; set; }
            public decimal EmployeePrsiablePay { get; set; }
            public decimal EmployerPrsiablePay { get; set; }
            public decimal AnnualLpt { get; set; }
            public decimal CumulativeLpt { get; set; }
            public decimal BeforeLptDeductions { get; set; }
            public decimal PrdablePay { get; set; }
            public decimal CumulativePrdablePay { get; set; }
            public decimal CumulativePrdablePayInThisEmployment { get; set; }
            public decimal Paye { get; set; }
            public decimal PayeAtUpperRate { get; set; }
            public decimal PayeAtLowerRate { get; set; }
            public decimal ActualPeriodPayeCutOffPoint { get; set; }
            public decimal ActualPeriodPayeCredit { get; set; }
            public decimal PayeInPreviousEmployment { get; set; }
            public decimal PayeAlreadyPaid { get; set; }
            public decimal EmployeePrsi { get; set; }
            public decimal EmployerPrsi { get; set; }
            public int InsurableWeeks { get; set; }
            public bool UseWeeklyPrsiCalculationForMonthlyPay { get; set; }
            public decimal Usc { get; set; }
            public decimal UscInPreviousEmployment { get; set; }
            public decimal UscAlreadyPaid { get; set; }
            public decimal Lpt { get; set; }
            public decimal Prd { get; set; }
            public decimal PrdInPreviousEmployment { get; set; }
            public decimal PrdAlreadyPaid { get; set; }
            public decimal ProRataRatio { get; set; } = 1M;
            public decimal NetPay { get; set; }
            public bool IsZeroPayTaxRefundWithheld { get; set; }
            public bool IsRecordingStepByStepInstructions { get; set; }
            public List<StepByStepInstructionSet> StepByStepInstructionSets { get; } = new List<StepByStepInstructionSet>();
        }

        class VehicleBenefit : IVehicleBenefit
        {
            public decimal NotionalPay { get; set; }
            public bool IsVan { get; set; }
            public string Description { get; set; }
            public DateTime? StartDate { get; set; }
            public DateTime? EndDate { get; set; }
            public decimal OriginalMarketValue { get; set; }
            public bool IsReduction { get; set; }
            public decimal CumulativeKilometres { get; set; }
            public decimal CumulativeEmployeeContribution { get; set; }
            public decimal NotionalPayInPastPeriods { get; set; }
        }

        /// <summary>
        /// Week 10 of 2014, weekly pay of 800 (8000 to date), cumulative basis, single person's
        /// 2014 figures: cut-off point 32800, credits 1650 + 1650 = 3300, USC cut-off points 10036
        /// and 16016 (Constants.Usc), class A PRSI.
        /// PAYE to date (10/52): cut-off 6307.69, credit 634.62; 6307.69 @ 20% + 1692.31 @ 41% −
        /// 634.62 = 1320.77. After 9 weeks it was 1188.69 (5676.92 @ 20% + 1523.08 @ 41% − 571.15),
        /// so this week's PAYE is 132.08.
        /// USC to date: cut-offs 1930 and 3080; 1930 @ 2% + 1150 @ 4% + 4920 @ 7% = 429.00; after 9
        /// weeks 386.10 (1737 @ 2% + 1035 @ 4% + 4428 @ 7%), so this week's USC is 42.90.
        /// PRSI: 800 a week is above 500, subclass A1 (Constants.Prsi): 4% employee = 32.00,
        /// 10.75% employer = 86.00.
        /// </summary>
        [Fact]
        public void WeeklyCumulativePayslipGivesPayeUscPrsiAndWorkings()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            var payslip = new Payslip
            {
                PpsNumber = "1234567T",
                PayrollPrsiClass = PrsiClass.A,
                PayrollPrdCalculationMethod = PrdCalculationMethod.NotApplicable,
                PayrollPeriodType = PeriodType.Week,
                PayrollCalculationBasis = CalculationBasis.Cumulative,
                PeriodNumber = 10,
                RelativePeriodNumber = 10,
                AnnualPayeCutOffPoint = 32800M,
                AnnualPayeCredit = 3300M,
                AnnualUscCutOffPoint1 = 10036M,
                AnnualUscCutOffPoint2 = 16016M,
                PayeablePay = 800M,
                CumulativePayeablePay = 8000M,
                CumulativePayeablePayInThisEmployment = 8000M,
                PayeAlreadyPaid = 1188.69M,
                UscablePay = 800M,
                CumulativeUscablePay = 8000M,
                CumulativeUscablePayInThisEmployment = 8000M,
                UscAlreadyPaid = 386.10M,
                EmployeePrsiablePay = 800M,
                EmployerPrsiablePay = 800M,
                InsurableWeeks = 1,
                IsRecordingStepByStepInstructions = true
            };

            payslip.Calculate();

            Assert.Equal(132.08M, payslip.Paye);
            Assert.Equal(42.90M, payslip.Usc);
            Assert.Equal(32.00M, payslip.EmployeePrsi);
            Assert.Equal(86.00M, payslip.EmployerPrsi);
            Assert.Equal("A1", payslip.EmployeePrsiSubclassName);

            Assert.Equal(
                new[] { "Pay As You Earn (PAYE)", "Universal Social Charge (USC)", "Employee Pay Related Social Insurance (PRSI)", "Employer Pay Related Social Insurance (PRSI)" },
                payslip.StepByStepInstructionSets.Select(e => e.Title));
            var paye = payslip.StepByStepInstructionSets[0].Instructions;
            Assert.Equal("€6,307.69", paye.Single(e => e.Description == "PAYE cut off point to date").Result.Value);
            Assert.Equal("Total PAYE due", paye.Last().Description);
            Assert.Equal("€132.08", paye.Last().Result.Value);
            Assert.True(paye.Last().IsBold);
            Assert.Equal("€42.90", payslip.StepByStepInstructionSets[1].Instructions.Last().Result.Value);
        }

        /// <summary>
        /// A car whose benefit starts the day after the period ends has no days to date, and one
        /// starting a week later has fewer than none: neither gives notional pay yet.
        /// </summary>
        [Fact]
        public void VehicleBenefitStartingAfterThePeriodGivesNoNotionalPay()
        {
            foreach (int daysAfterPeriodEnd in new[] { 1, 8 })
            {
                var payslip = new Payslip { StartOfEmployerCalendar = new DateTime(2014, 1, 1), PeriodEndDate = new DateTime(2014, 3, 7), PayrollPeriodType = PeriodType.Week };
                var benefit = new VehicleBenefit { OriginalMarketValue = 25000M, StartDate = payslip.PeriodEndDate.AddDays(daysAfterPeriodEnd), CumulativeKilometres = 500M };

                Calculator.CalculateVehicleBenefit(payslip, benefit);

                Assert.Equal(0M, benefit.NotionalPay);
            }
        }
    }
}
