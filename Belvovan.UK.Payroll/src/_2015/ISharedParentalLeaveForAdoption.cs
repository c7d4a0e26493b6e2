/*
 * Shared parental leave for adoption, adding a read-only MatchingWeek date.
 */
namespace Belvovan.UK.Payroll._2015
{
    using System;

    public interface ISharedParentalLeaveForAdoption : IParentingLeave
    {
        #region " Properties "

        DateTime MatchingWeek { get; }

        #endregion
    }
}
