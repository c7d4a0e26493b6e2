/*
 * Maternity leave contract: parenting leave plus a read-only QualifyingWeek.
 */
namespace Belvovan.UK.Payroll._2015
{
    using System;

    public interface IMaternityLeave : IParentingLeave
    {
        #region " Properties "

        DateTime QualifyingWeek { get; }

        #endregion
    }
}
