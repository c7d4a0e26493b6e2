/*
 * Describes an annual benefit with optional dates, value, cumulative employee contribution, a
 * medical insurance flag and earlier notional pay.
 */
using System;

namespace Belvovan.IE.Workings
{
    public interface IAnnualBenefit : IBenefit
    {
        DateTime? StartDate { get; }
        DateTime? EndDate { get; }
        decimal Value { get; }
        decimal CumulativeEmployeeContribution { get; }
        bool IsMedicalInsurance { get; }
        decimal PreCumulativeNotionalPay { get;}
    }
}
