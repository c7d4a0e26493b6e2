/*
 * Parenting leave contract adding a read-only MatchingWeek date instead of a qualifying week.
 */
namespace Belvovan.UK.Payroll._2015
{
    using System;

    public interface IAdditionalPaternityLeaveForAdoption : IParentingLeave
    {
        #region " Properties "

        DateTime MatchingWeek { get; }

        #endregion
    }
}
