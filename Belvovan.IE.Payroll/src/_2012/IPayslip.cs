/*
 * Exposes one employee's pay period to a calculation. Getters supply inputs such as the PPS
 * number, PRSI class, period dates, credits, cut-off points, pay amounts and amounts already
 * deducted. Set-only members receive results such as PAYE, USC, PRD, PRSI and the chosen PRSI
 * subclasses. Several pay figures have both a getter and a setter, so a calculation can read them
 * and overwrite them. Credits and cut-off points come in period and annual pairs, and pay totals
 * come in cumulative and in-this-employment forms.
 */
using System;
using System.Collections.Generic;

namespace Belvovan.IE.Payroll._2012 {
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
        decimal CumulativePayeablePay { get; }
        decimal CumulativePayeablePayInThisEmployment { get; }

        decimal UscablePay { get; set; }
        decimal CumulativeUscablePay { get; }
        decimal CumulativeUscablePayInThisEmployment { get; }

        decimal ShareBasedRemuneration { get; }

        decimal DirectorsFees { get; }

        decimal EmployeePrsiablePay { get; set; }
        decimal EmployerPrsiablePay { get; set; }

        decimal PrdablePay { get; }
        decimal CumulativePrdablePay { get; }
        decimal CumulativePrdablePayInThisEmployment { get; }

        decimal Paye { set; }
        decimal PayeInPreviousEmployment { get; }
        decimal PayeAlreadyPaid { get; }

        decimal EmployeePrsi { set; }
        decimal EmployerPrsi { set; }

        decimal Usc { set; }
        decimal UscInPreviousEmployment { get; }
        decimal UscAlreadyPaid { get; }

        decimal Prd { set; }
        decimal PrdInPreviousEmployment { get; }
        decimal PrdAlreadyPaid { get; }

        bool IsZeroPayTaxRefundWithheld { get; }

        bool IsRecordingStepByStepInstructions { get; }
        List<StepByStepInstructionSet> StepByStepInstructionSets { get; }
    }
}
