/*
 * Decides whether a one-off item falls in a payslip's pay window: after the previous period's
 * estimated pay date, and on or before this period's.
 */
using System;
using System.Data.Entity;

namespace Belvovan.IE.BrightPay.Data
{
    public static class IOneOffBenefitableItemExtensions
    {
        public static bool IsRelevantTo(this IOneOffBenefitableItem item, Payslip payslip)
        {
            DateTime payDate = payslip.Period.GetEstimatedPayDate();
            if (item.Date > payDate)
            {
                return false;
            }
            Period previousPeriod = payslip.Period.GetPreviousPeriod();
            // With no previous period, the earlier pay date comes from applying the period type's
            // offset rule to the day before this period starts.
            DateTime previousPayDate = previousPeriod != null ? previousPeriod.GetEstimatedPayDate() : payslip.Period.Type.PayDateOffsetRule.GetPayDate(payslip.Period.StartDate.AddDays(-1), payslip.Period.Type.PayDateOffsetNumber);
            if (item.Date <= previousPayDate)
            {
                return false;
            }
            return true;
        }
    }
}
