/*
 * Coarse period bases: weekly, monthly and yearly.
 */
namespace Belvovan.UK.Workings {
    public enum PeriodTypeBasis {
        Weekly,
        Monthly,
        Yearly,
    }
}
