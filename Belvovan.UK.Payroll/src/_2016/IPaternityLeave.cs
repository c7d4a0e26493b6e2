/*
 * Paternity leave contract with a read-only QualifyingWeek date.
 */
namespace Belvovan.UK.Payroll._2016
{
    using System;

    public interface IPaternityLeave : IParentingLeave
    {
        #region " Properties "

        DateTime QualifyingWeek { get; }

        #endregion
    }
}
