/*
 * Defines the payslip a calculation works on: identity, PRSI class and ASC method, period dates
 * and numbering, and pay figures with their cumulative and this-employment totals. It also carries
 * amounts from previous employment. Getters supply inputs, while members with only a setter, such
 * as Paye, EmployeePrsi, Usc, Lpt and Asc, take results in without exposing them through this
 * interface. Pay figures with both accessors can be read and replaced during a calculation.
 */
using System;
using System.Collections.Generic;

namespace Belvovan.IE.Workings
{
    public interface IPayslip : IPayslipOrEmployee
    {
        string PpsNumber { get; }
        PrsiClass PayrollPrsiClass { get; }
        /// <summary>
        /// Each subclass has a matching name setter, and nothing in this interface ties the two
        /// together.
        /// </summary>
        PrsiSubclass EmployeePrsiSubclass { set; }
        String EmployeePrsiSubclassName { set; }
        PrsiSubclass EmployerPrsiSubclass { set; }
        String EmployerPrsiSubclassName { set; }
        AscCalculationMethod PayrollAscCalculationMethod { get; }

        DateTime StartOfEmployerCalendar { get; }
        DateTime PeriodStartDate { get; }
        DateTime PeriodEndDate { get; }
        int PeriodNumber { get; }
        int RelativePeriodNumber { get; }
        bool IsWeek53 { get; }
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
        decimal CumulativeEmployerPrsiablePay { get; }
        decimal AnnualLpt { get; }
        decimal PreCumulativeLpt { get; }
        decimal BeforeLptDeductions { get; }
        decimal AscablePay { get; }
        decimal CumulativeAscablePay { get; }
        decimal CumulativeAscablePayInThisEmployment { get; }
        /// <summary>
        /// Total PAYE and its split between upper and lower rate are three independent setters.
        /// </summary>
        decimal Paye { set; }
        decimal PayeAtUpperRate { set; }
        decimal PayeAtLowerRate { set; }
        decimal PayeInPreviousEmployment { get; }
        decimal PayeAlreadyPaid { get; }
        int PreviousEmploymentEmergencyWeeks { get; }
        decimal EmployeePrsi { set; }
        decimal EmployerPrsi { set; }
        int InsurableWeeks { get; }
        bool UseWeeklyPrsiCalculationForMonthlyPay { get; }
        decimal Usc { set; }
        decimal UscInPreviousEmployment { get; }
        decimal UscAlreadyPaid { get; }
        decimal Lpt { set; }
        decimal Asc { set; }
        decimal AscInPreviousEmployment { get; }
        decimal AscAlreadyPaid { get; }
        decimal NetPay { get; }
        bool IsZeroPayTaxRefundWithheld { get; }

        IPayslip GetPreviousLeaverPayslip();
        DateTime GetPayDate();
        /// <summary>
        /// The recording flag sits beside a mutable List, so callers can append instruction sets to
        /// it directly.
        /// </summary>
        bool IsRecordingStepByStepInstructions { get; }
        List<StepByStepInstructionSet> StepByStepInstructionSets { get; }
    }
}
