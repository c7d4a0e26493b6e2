/*
 * Interface whose properties are all readable and settable except Entities, which is read-only, so
 * implementers must support writes to every other member. IsScheduleAlreadySetUp and
 * StartingWeeklyPeriodEndDate are nullable, so callers must handle null as a third case besides
 * their ordinary values.
 */
using System;
using Belvovan.IE.BrightPay.Data;

namespace Belvovan.IE.BrightPay.UI.Payroll;

public interface IChangePeriodTypeUIState
{
    bool IsUpdatePeriodPaymentsVisible { get; set; }
    bool? IsScheduleAlreadySetUp { get; set; }
    bool IsPeriodsRemaining { get; set; }

    Entities Entities { get; }
    string ErrorMessage { get; set; }

    bool IsOverlappingPeriodsAllowed { get; set; }

    Period PreviousPeriod { get; set;}
    PeriodType NewPeriodType { get; set; }

    Period StartingPeriod { get; set; }
    DateTime? StartingWeeklyPeriodEndDate { get; set; }
    MonthlyPeriodEndDateRule StartingMonthlyPeriodEndDateRule { get; set; }
    DateTime StartingEndMonth { get; set; }
    PayDateOffsetRule PayDateOffsetRule { get; set; }
    int PayDateOffsetNumber { get; set; }
    bool IsUpdatePeriodPayments { get; set; }
}
