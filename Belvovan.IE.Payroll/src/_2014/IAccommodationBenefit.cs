/*
 * Read-only accommodation benefit data with optional start and end dates. The inherited
 * NotionalPay is the one value a consumer can write back.
 */
using System;

namespace Belvovan.IE.Payroll._2014 {
    public interface IAccommodationBenefit : IBenefit {
        string Description { get; }
        DateTime? StartDate { get; }
        DateTime? EndDate { get; }
        bool IsBasedOnMonthlyRent { get; }
        decimal Value { get; }
        decimal AssetsValue { get; }
        decimal CumulativeEmployeeContribution { get; }
        decimal NotionalPayInPastPeriods { get; }
    }
}
