/*
 * Exposes one employee's pay period to a calculation. Getters supply inputs such as the PPS
 * number, PRSI class, period dates, credits, cut-off points, property tax figures, insurable weeks
 * and amounts already deducted. Set-only members receive results: PAYE and its parts, PRSI, USC,
 * LPT, PRD and the chosen PRSI subclasses. Pay figures with both a getter and a setter, including
 * cumulative payeable pay, can be read and overwritten by the calculation, and NetPay is exposed
 * read-only. Credits and cut-off points come in period and annual pairs.
 */
using System;
using System.Collections.Generic;

namespace Belvovan.IE.Payroll._2013 {
    public interface IPayslip {
        string PpsNumber { get; }

        PrsiClass PayrollPrsiClass { get; }
        PrdCalculationMethod PayrollPrdCalculationMethod { get; }

        /// <summary>
        /// These are write-only: a calculation records the chosen PRSI subclasses and their names
        /// here, and cannot read them back through this interface.
        /// </summary>
        PrsiSubclass EmployeePrsiSubclass { set; }
        string EmployeePrsiSubclassName { set; }
        PrsiSubclass EmployerPrsiSubclass { set; }
        string EmployerPrsiSubclassName { set; }

        DateTime PeriodStartDate { get; }
        DateTime PeriodEndDate { get; }
        int PeriodNumber { get; }
        int RelativePeriodNumber { get; }
        bool IsWeek53 { get; }

        PeriodType PayrollPeriodType { get; }

        CalculationBasis PayrollCalculationBasis { get; }
        bool IsPayeExclusionOrder { get; }
        bool IsE101 { get; }
        bool IsExemptFromPaye { get; }

        decimal PeriodPayeCredit { get; }
        decimal AnnualPayeCredit { get; }
        decimal PeriodPayeCutOffPoint { get; }
        decimal AnnualPayeCutOffPoint { get; }

        bool IsExemptFromUsc { get; }

        decimal PeriodUscCutOffPoint1 { get; }
        /// <summary>
        /// The second USC cut-off is nullable, so it may be absent, while the first is always a
        /// value.
        /// </summary>
        decimal? PeriodUscCutOffPoint2 { get; }
        decimal AnnualUscCutOffPoint1 { get; }
        decimal? AnnualUscCutOffPoint2 { get; }

        decimal PayeablePay { get; set; }
        decimal CumulativePayeablePay { get; set; }
        decimal CumulativePayeablePayInThisEmployment { get; }

        decimal UscablePay { get; set; }
        decimal CumulativeUscablePay { get; }
        decimal CumulativeUscablePayInThisEmployment { get; }

        decimal ShareBasedRemuneration { get; }

        decimal DirectorsFees { get; }

        decimal EmployeePrsiablePay { get; set; }
        decimal EmployerPrsiablePay { get; set; }

        /// <summary>
        /// Property tax inputs are the annual and cumulative amounts and a before-LPT deductions
        /// figure; the deducted amount is written through the set-only Lpt.
        /// </summary>
        decimal AnnualLpt { get; }
        decimal CumulativeLpt { get; }
        decimal BeforeLptDeductions { get; }

        decimal PrdablePay { get; }
        decimal CumulativePrdablePay { get; }
        decimal CumulativePrdablePayInThisEmployment { get; }

        decimal Paye { set; }
        /// <summary>
        /// Besides the PAYE total, the PAYE split by rate and the cut-off point and credit actually
        /// applied are write-only outputs.
        /// </summary>
        decimal PayeAtUpperRate { set; }
        decimal PayeAtLowerRate { set; }
        decimal ActualPeriodPayeCutOffPoint { set; }
        decimal ActualPeriodPayeCredit { set; }
        decimal PayeInPreviousEmployment { get; }
        decimal PayeAlreadyPaid { get; }

        decimal EmployeePrsi { set; }
        decimal EmployerPrsi { set; }
        int InsurableWeeks { get; }
        bool UseWeeklyPrsiCalculationForMonthlyPay { get; }

        decimal Usc { set; }
        decimal UscInPreviousEmployment { get; }
        decimal UscAlreadyPaid { get; }

        decimal Lpt { set; }

        decimal Prd { set; }
        decimal PrdInPreviousEmployment { get; }
        decimal PrdAlreadyPaid { get; }

        decimal NetPay { get; }

        bool IsZeroPayTaxRefundWithheld { get; }

        bool IsRecordingStepByStepInstructions { get; }
        List<StepByStepInstructionSet> StepByStepInstructionSets { get; }
    }
}
