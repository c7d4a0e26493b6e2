/*
 * Base leave contract: settable AverageWeeklyEarnings, the employee's dated earnings, and the
 * weekly, monthly or yearly basis found for a date range.
 */
namespace Belvovan.UK.Payroll._2016
{
    using System;
    using System.Collections.Generic;

    public interface IParentingLeave
    {
        #region " Properties "

        decimal AverageWeeklyEarnings { get; set; }

        #endregion

        #region " Methods "

        IEnumerable<IEarningsForParentingLeave> GetEmployeeEarnings();

        PeriodTypeBasis GetEmployeeEarningsBasis(DateTime fromDate, DateTime toDate);

        #endregion
    }
}
