/*
 * Four pay frequencies, plus a separate weekly, monthly or yearly basis.
 */
namespace Belvovan.UK.Payroll._2014
{
    public enum PeriodType
    {
        Week,
        Fortnight,
        FourWeek,
        Month
    }

    public enum PeriodTypeBasis
    {
        Weekly,
        Monthly,
        Yearly
    }
}
