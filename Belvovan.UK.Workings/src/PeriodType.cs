/*
 * Pay frequencies with explicit, non-contiguous numeric values and display labels; anything that
 * stores or casts these numbers depends on those values.
 */
namespace Belvovan.UK.Workings {
    public enum PeriodType {
        [System.ComponentModel.Description("Week")]
        Week = 1,
        [System.ComponentModel.Description("Fortnight")]
        Fortnight = 2,
        [System.ComponentModel.Description("4-Week")]
        FourWeek = 3,
        [System.ComponentModel.Description("Month")]
        Month = 5,
        [System.ComponentModel.Description("Quarter")]
        Quarter = 7,
        [System.ComponentModel.Description("Year")]
        TwelveMonth = 20,
    }
}
