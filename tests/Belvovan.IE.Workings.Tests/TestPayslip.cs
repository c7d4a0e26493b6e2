using System;
using System.Collections.Generic;

namespace Belvovan.IE.Workings.Tests
{
    /// <summary>
    /// A payslip as the calculator reads and writes it. Cumulative figures are the figures before
    /// this period plus this period's, as the payroll keeps them.
    /// </summary>
    class TestPayslip : IPayslip
    {
        public PeriodType PeriodType { get; set; }
        public CalculationBasis CalculationBasis { get; set; }
        public bool HasPayeExclusionOrder { get; set; }
        public bool HasA1Certificate { get; set; }
        public bool HasPayeMarginalRateRelief { get; set; }
        public decimal PeriodPayeCredit { get; set; }
        public decimal AnnualPayeCredit { get; set; } = 4000M;
        public decimal PeriodPayeCutOffPoint { get; set; }
        public decimal AnnualPayeCutOffPoint { get; set; } = 44000M;
        public bool IsExemptFromUsc { get; set; }
        public decimal PeriodUscCutOffPoint1 { get; set; }
        public decimal? PeriodUscCutOffPoint2 { get; set; }
        public decimal? PeriodUscCutOffPoint3 { get; set; }
        public decimal AnnualUscCutOffPoint1 { get; set; } = 12012M;
        public decimal? AnnualUscCutOffPoint2 { get; set; } = 28700M;
        public decimal? AnnualUscCutOffPoint3 { get; set; } = 70044M;
        public bool IsExcludedFromUscConcessionInWeek53 { get; set; }
        public bool IsExemptFromPrsi { get; set; }

        public string PpsNumber { get; set; } = "1234567T";
        public PrsiClass PayrollPrsiClass { get; set; }
        public PrsiSubclass EmployeePrsiSubclass { get; set; }
        public string EmployeePrsiSubclassName { get; set; }
        public PrsiSubclass EmployerPrsiSubclass { get; set; }
        public string EmployerPrsiSubclassName { get; set; }
        public AscCalculationMethod PayrollAscCalculationMethod { get; set; }
        public DateTime StartOfEmployerCalendar { get; set; } = Constants.StartOfPayrollCalendar;
        public DateTime PeriodStartDate { get; set; }
        public DateTime PeriodEndDate { get; set; }
        public int PeriodNumber { get; set; } = 1;
        public int RelativePeriodNumber { get; set; } = 1;
        public bool IsWeek53 { get; set; }
        public decimal PayeablePay { get; set; }
        public decimal PreCumulativePayeablePay { get; set; }
        public decimal CumulativePayeablePay => PreCumulativePayeablePay + PayeablePay;
        public decimal CumulativePayeablePayInThisEmployment => CumulativePayeablePay;
        public decimal UscablePay { get; set; }
        public decimal PreCumulativeUscablePay { get; set; }
        public decimal CumulativeUscablePay => PreCumulativeUscablePay + UscablePay;
        public decimal CumulativeUscablePayInThisEmployment => CumulativeUscablePay;
        public decimal ShareBasedRemuneration { get; set; }
        public decimal DirectorsFees { get; set; }
        public decimal EmployeePrsiablePay { get; set; }
        public decimal EmployerPrsiablePay { get; set; }
        public decimal CumulativeEmployerPrsiablePay { get; set; }
        public decimal AnnualLpt { get; set; }
        public decimal PreCumulativeLpt { get; set; }
        public decimal BeforeLptDeductions { get; set; }
        public decimal AscablePay { get; set; }
        public decimal PreCumulativeAscablePay { get; set; }
        public decimal CumulativeAscablePay => PreCumulativeAscablePay + AscablePay;
        public decimal CumulativeAscablePayInThisEmployment => CumulativeAscablePay;
        public decimal Paye { get; set; }
        public decimal PayeAtUpperRate { get; set; }
        public decimal PayeAtLowerRate { get; set; }
        public decimal PayeInPreviousEmployment { get; set; }
        public decimal PayeAlreadyPaid { get; set; }
        public int PreviousEmploymentEmergencyWeeks { get; set; }
        public decimal EmployeePrsi { get; set; }
        public decimal EmployerPrsi { get; set; }
        public int InsurableWeeks { get; set; } = 1;
        public bool UseWeeklyPrsiCalculationForMonthlyPay { get; set; }
        public decimal Usc { get; set; }
        public decimal UscInPreviousEmployment { get; set; }
        public decimal UscAlreadyPaid { get; set; }
        public decimal Lpt { get; set; }
        public decimal Asc { get; set; }
        public decimal AscInPreviousEmployment { get; set; }
        public decimal AscAlreadyPaid { get; set; }
        public decimal NetPay { get; set; }
        public bool IsZeroPayTaxRefundWithheld { get; set; }
        public DateTime PayDate { get; set; }
        public IPayslip GetPreviousLeaverPayslip() => null;
        public DateTime GetPayDate() => PayDate;
        public bool IsRecordingStepByStepInstructions { get; set; }
        public List<StepByStepInstructionSet> StepByStepInstructionSets { get; } = new List<StepByStepInstructionSet>();

        /// <summary>
        /// Sets one period's gross pay as pay for every charge, with the period and annual figures
        /// in step as the payroll keeps them.
        /// </summary>
        public TestPayslip WithPay(decimal pay)
        {
            PayeablePay = UscablePay = EmployeePrsiablePay = EmployerPrsiablePay = pay;
            Calculator.FixPayeCreditAndCutOffPoint(this);
            Calculator.FixUscCutOffPoints(this);
            return this;
        }
    }
}
