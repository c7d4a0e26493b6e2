/*
 * Read-only annual benefit data: dates, value, contributions and past notional pay. The inherited
 * NotionalPay is its only writable member.
 */
using System;

namespace Belvovan.IE.Payroll._2013 {
    public interface IAnnualBenefit : IBenefit {
        string Description { get; }
        DateTime? StartDate { get; }
        DateTime? EndDate { get; }
        decimal Value { get; }
        decimal CumulativeEmployeeContribution { get; }
        bool IsMedicalInsurance { get; }
        decimal NotionalPayInPastPeriods { get; }
    }
}
