/*
 * Shared parental leave contract adding a read-only QualifyingWeek date.
 */
namespace Belvovan.UK.Payroll._2015
{
    using System;

    public interface ISharedParentalLeave : IParentingLeave
    {
        #region " Properties "

        DateTime QualifyingWeek { get; }

        #endregion
    }
}
