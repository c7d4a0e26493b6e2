/*
 * Adoption leave contract: parenting leave with a read-only MatchingWeek date.
 */
namespace Belvovan.UK.Payroll._2016
{
    using System;

    public interface IAdoptionLeave : IParentingLeave
    {
        #region " Properties "

        DateTime MatchingWeek { get; }

        #endregion
    }
}
