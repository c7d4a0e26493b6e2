/*
 * Names four calculation methods as choices, with no logic of its own.
 */
namespace Belvovan.IE.Workings
{
    public enum PrdCalculationMethod
    {
        /// <summary>
        /// Valued zero, so any unassigned field of this type reads NotApplicable.
        /// </summary>
        NotApplicable,
        Standard,
        TenPercent,
        TenPointFivePercent
    }
}
