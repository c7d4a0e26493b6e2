/*
 * One dated earnings amount, as returned by GetEmployeeEarnings on a parenting leave.
 */
namespace Belvovan.UK.Payroll._2015
{
    using System;

    public interface IEarningsForParentingLeave
    {
        #region " Properties "

        decimal Amount { get; }

        DateTime Date { get; }

        #endregion
    }
}
