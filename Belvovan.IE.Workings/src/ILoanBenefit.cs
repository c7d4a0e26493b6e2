/*
 * Describes a loan benefit: optional dates, a home loan flag, value, interest rate and notional
 * pay from past periods.
 */
using System;

namespace Belvovan.IE.Workings
{
    public interface ILoanBenefit : IBenefit
    {
        DateTime? StartDate { get; }
        DateTime? EndDate { get; }
        bool IsHomeLoan { get; }
        decimal Value { get; }
        decimal InterestRate { get; }
        decimal NotionalPayInPastPeriods { get;}
    }
}
