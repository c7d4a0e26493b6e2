/*
 * Distinguishes AE contribution schedules based on pay reference periods from those based on tax
 * months.
 */
namespace Belvovan.UK.BrightPay.Data
{
    public enum AeContributionScheduleType
    {
        PayReferencePeriods = 0,
        TaxMonths = 1,
    }
}
