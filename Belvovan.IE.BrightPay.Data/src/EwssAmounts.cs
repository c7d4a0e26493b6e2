/*
 * Holds EWSS figures for one payslip and derives the total subsidy from the weekly subsidy and a
 * week count.
 */
using System;

namespace Belvovan.IE.BrightPay.Data
{
    public class EwssAmounts
    {
        public int InsurableWeeks { get; set; }

        public bool IsStandardMonthly { get; set; }

        public decimal WeeklyWage { get; set; }

        public decimal WeeklySubsidy { get; set; }

        public decimal PrsiCredit { get; set; }

        public decimal TotalSubsidy
        {
            // Standard monthly uses 4.333333 weeks: a weekly subsidy of 100 gives 433.3333, which
            // rounds to 433.33.
            get { return Math.Round((IsStandardMonthly ? 4.333333M : InsurableWeeks) * WeeklySubsidy, 2, MidpointRounding.AwayFromZero); }
        }
    }
}
