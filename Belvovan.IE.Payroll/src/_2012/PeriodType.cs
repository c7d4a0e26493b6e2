/*
 * Four pay period types, plus a two-value week-or-month basis that keys PrsiSubclass bands.
 */
namespace Belvovan.IE.Payroll._2012 {
    public enum PeriodType {
        Week,
        Fortnight,
        FourWeek,
        Month,
    }

    public enum PeriodTypeBasis {
        Week,
        Month,
    }
}
