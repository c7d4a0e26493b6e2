/*
 * Value sets for HMRC-specific fields: sender category, gender, work or home, week or month
 * numbering, currency and IRmark kind, each member name being the literal value.
 */
using Belvovan.UK.GovTalk;

namespace Belvovan.UK.GovTalk.Definitions.Hmrc
{
    public enum SenderType
    {
        Individual,
        Company,
        Agent,
        Bureau,
        Partnership,
        Trust,
        Employer,
        Government,
        ActingInCapacity,
        Other
    }

    public enum GenderType
    {
        male,
        female
    }

    public enum WorkHomeType
    {
        work,
        home
    }

    public enum WeekOrMonthNumberType
    {
        week,
        month
    }

    public enum Currency
    {
        EUR,
        GBP
    }

    public enum IRmarkType
    {
        generic,
        SAonly
    }
}
