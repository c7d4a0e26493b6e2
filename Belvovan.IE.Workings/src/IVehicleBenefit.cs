/*
 * Describes a vehicle benefit: van or not, optional dates, original market value, category,
 * reduction flag, cumulative kilometres and contributions, and earlier notional pay.
 */
using System;

namespace Belvovan.IE.Workings
{
    public interface IVehicleBenefit : IBenefit
    {
        bool IsVan { get; }
        DateTime? StartDate { get; }
        DateTime? EndDate { get; }
        decimal OriginalMarketValue { get; }
        VehicleCategory Category { get; }
        bool IsReduction { get;  }
        decimal CumulativeKilometres { get; }
        decimal CumulativeEmployeeContribution { get; }
        decimal PreCumulativeNotionalPay { get; }

    }
}
