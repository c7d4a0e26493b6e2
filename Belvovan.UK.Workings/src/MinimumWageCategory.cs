/*
 * The minimum wage categories a worker can fall into, plus NotEntitled, each with a display label
 * in a Description attribute. The members take implicit values in declaration order starting at
 * zero, so reordering or inserting members changes their numeric values.
 */
namespace Belvovan.UK.Workings {
    public enum MinimumWageCategory {
        [System.ComponentModel.Description("National Living Wage (Age 21+)")]
        NationalLivingWage,
        [System.ComponentModel.Description("National Living Wage (Age 21+)")]
        NationalMinimumWage_21to22,
        [System.ComponentModel.Description("National Minimum Wage (Age 18 to 20)")]
        NationalMinimumWage_18to20,
        [System.ComponentModel.Description("National Minimum Wage (Under 18)")]
        NationalMinimumWage_Under18,
        [System.ComponentModel.Description("National Minimum Wage (Apprentice)")]
        NationalMinimumWage_Apprentice,
        [System.ComponentModel.Description("UK Living Wage (Age 18+)")]
        UkLivingWage,
        [System.ComponentModel.Description("London Living Wage (Age 18+)")]
        LondonLivingWage,
        [System.ComponentModel.Description("Not entitled to a minimum wage")]
        NotEntitled,
    }
}
