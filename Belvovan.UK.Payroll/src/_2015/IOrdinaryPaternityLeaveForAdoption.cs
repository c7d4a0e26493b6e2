/*
 * Ordinary paternity leave for adoption, adding a read-only MatchingWeek date.
 */
namespace Belvovan.UK.Payroll._2015
{
    using System;

    public interface IOrdinaryPaternityLeaveForAdoption : IParentingLeave
    {
        #region " Properties "

        DateTime MatchingWeek { get; }

        #endregion
    }
}
