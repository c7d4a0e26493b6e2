/*
 * Holds the state a change-period-type dialog shares with its logic: the Entities context, the new
 * period type and starting period, monthly or weekly end-date rules, the pay-date offset, and
 * flags and an error message for what is shown.
 */
using System;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.Support {
  public interface IChangePeriodTypeUIState {
    Entities Entities { get; }
    bool IsUpdatePeriodPaymentsVisible { get; set; }
    /// <summary>
    /// Nullable, so besides true and false it can also hold no answer at all.
    /// </summary>
    bool? IsScheduleAlreadySetUp { get; set; }
    bool IsPeriodsRemaining { get; set; }
    string ErrorMessage { get; set; }
    bool IsOverlappingPeriodsAllowed { get; set; }
    Period PreviousPeriod { get; set; }
    PeriodType NewPeriodType { get; set; }
    Period StartingPeriod { get; set; }
    DateTime? StartingWeeklyPeriodEndDate { get; set; }
    MonthlyPeriodEndDateRule StartingMonthlyPeriodEndDateRule { get; set; }
    DateTime StartingEndMonth { get; set; }
    PayDateOffsetRule PayDateOffsetRule { get; set; }
    int PayDateOffsetNumber { get; set; }
    bool IsUpdatePeriodPayments { get; set; }
  }
}
