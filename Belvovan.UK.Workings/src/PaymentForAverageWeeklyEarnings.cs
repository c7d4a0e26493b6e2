using System;

namespace Belvovan.UK.Workings {
    /// <summary>
    /// A plain dated payment; unlike EarningsForParentingLeave, it raises no change events.
    /// </summary>
    public class PaymentForAverageWeeklyEarnings {
        public DateTime? Date { get; set; }
        public Decimal Amount { get; set; }
    }
}
