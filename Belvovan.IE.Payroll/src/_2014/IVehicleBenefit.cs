/*
 * Read-only vehicle or van benefit data, including original market value, cumulative kilometres
 * and contributions. The nullable dates may be absent, and NotionalPay is inherited as writable.
 */
using System;

namespace Belvovan.IE.Payroll._2014 {
    public interface IVehicleBenefit : IBenefit {
        bool IsVan { get; }
        string Description { get; }
        DateTime? StartDate { get; }
        DateTime? EndDate { get; }
        decimal OriginalMarketValue { get; }
        bool IsReduction { get; }
        decimal CumulativeKilometres { get; }
        decimal CumulativeEmployeeContribution { get; }
        decimal NotionalPayInPastPeriods { get; }
    }
}
