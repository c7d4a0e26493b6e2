/*
 * Six pay frequencies, Week to TwelveMonth, plus a separate weekly, monthly or yearly basis.
 */
namespace Belvovan.UK.Payroll._2016
{
    public enum PeriodType
    {
        Week,
        Fortnight,
        FourWeek,
        Month,
        Quarter,
        TwelveMonth
    }
    
    public enum PeriodTypeBasis
    {
        Weekly,
        Monthly,
        Yearly
    }
}
