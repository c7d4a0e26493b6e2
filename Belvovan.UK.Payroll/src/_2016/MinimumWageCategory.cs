/*
 * Minimum wage categories, each carrying display text in a System.ComponentModel Description
 * attribute, which is read through reflection rather than the member name. NationalLivingWage is
 * the zero default, and reordering members changes each one's numeric value.
 */
namespace Belvovan.UK.Payroll._2016
{
    using System.ComponentModel;

    public enum MinimumWageCategory
    {
        [Description("National Living Wage (Age 25+)")]
        NationalLivingWage,

        [Description("National Minimum Wage (Age 21 to 24)")]
        NationalMinimumWage_21to24,

        [Description("National Minimum Wage (Age 18 to 20)")]
        NationalMinimumWage_18to20,

        [Description("National Minimum Wage (Under 18)")]
        NationalMinimumWage_Under18,

        [Description("National Minimum Wage (Apprentice)")]
        NationalMinimumWage_Apprentice,

        [Description("UK Living Wage (Age 18+)")]
        UkLivingWage,

        [Description("London Living Wage (Age 18+)")]
        LondonLivingWage,

        [Description("Not entitled to a minimum wage")]
        NotEntitled
    }
}
