/*
 * Read-only loan benefit data such as value, interest rate and optional dates. The inherited
 * NotionalPay stays writable.
 */
using System;

namespace Belvovan.IE.Payroll._2013 {
    public interface ILoanBenefit : IBenefit {
        string Description { get; }
        DateTime? StartDate { get; }
        DateTime? EndDate { get; }
        bool IsHomeLoan { get; }
        decimal Value { get; }
        decimal InterestRate { get; }
        decimal NotionalPayInPastPeriods { get; }
    }
}
