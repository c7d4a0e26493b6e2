/*
 * Supplies earnings records and the period type for a date range, and accepts the average weekly
 * earnings.
 */
using System;
using System.Collections.Generic;

namespace Belvovan.UK.Workings {
    public interface IParentingLeave {
        Decimal AverageWeeklyEarnings { get; set; }
        IEnumerable<EarningsForParentingLeave> GetEmployeeEarnings();
        PeriodType GetEmployeePeriodType(DateTime fromDate, DateTime toDate);
    }
}
