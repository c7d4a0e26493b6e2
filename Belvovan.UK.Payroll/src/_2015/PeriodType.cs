/*
 * Six pay frequencies, including Quarter and TwelveMonth, plus a separate weekly, monthly or
 * yearly basis.
 */
namespace Belvovan.UK.Payroll._2015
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
