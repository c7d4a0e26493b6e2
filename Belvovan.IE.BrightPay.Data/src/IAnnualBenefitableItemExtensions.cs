using System;

namespace Belvovan.IE.BrightPay.Data
{
    public static class IAnnualBenefitableItemExtensions
    {
        /// <summary>
        /// An item given over a span of dates is relevant to a payslip when that span reaches into the
        /// pay interval the payslip covers: from the day after the previous estimated pay date to this
        /// period's estimated pay date (the interval IOneOffBenefitableItemExtensions uses for a one-off
        /// date). A missing start or end date leaves that side open.
        /// </summary>
        public static bool IsRelevantTo(this IAnnualBenefitableItem item, Payslip payslip)
        {
            DateTime payDate = payslip.Period.GetEstimatedPayDate();
            if (item.StartDate.HasValue && item.StartDate.Value > payDate)
            {
                return false;
            }

            Period previousPeriod = payslip.Period.GetPreviousPeriod();
            DateTime previousPayDate = previousPeriod != null ? previousPeriod.GetEstimatedPayDate() : payslip.Period.Type.PayDateOffsetRule.GetPayDate(payslip.Period.StartDate.AddDays(-1), payslip.Period.Type.PayDateOffsetNumber);
            if (item.EndDate.HasValue && item.EndDate.Value <= previousPayDate)
            {
                return false;
            }

            return true;
        }
    }
}
