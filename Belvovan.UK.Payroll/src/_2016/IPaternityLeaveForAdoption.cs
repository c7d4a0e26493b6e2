/*
 * Paternity leave for adoption with a read-only MatchingWeek date.
 */
namespace Belvovan.UK.Payroll._2016
{
    using System;

    public interface IPaternityLeaveForAdoption : IParentingLeave
    {
        #region " Properties "

        DateTime MatchingWeek { get; }

        #endregion
    }
}
