/*
 * Describes an accommodation benefit's dates, value, rent basis, assets value, cumulative employee
 * contribution and earlier notional pay.
 */
using System;

namespace Belvovan.IE.Workings
{
    public interface IAccommodationBenefit : IBenefit
    {
        DateTime? StartDate { get; }
        DateTime? EndDate { get;  }
        bool IsBasedOnMonthlyRent { get; }
        decimal Value { get; }
        decimal AssetsValue { get; }
        decimal CumulativeEmployeeContribution { get; }
        decimal PreCumulativeNotionalPay { get;}
    }
}
