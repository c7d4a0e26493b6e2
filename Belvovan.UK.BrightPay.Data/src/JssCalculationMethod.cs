using System.ComponentModel;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Used for how a subsequent <see cref="JssSettings"/> should be applied.
    /// </summary>
    public enum JssCalculationMethod
    {
        /// <summary>
        /// Employer wishes to retain staff rotas and "workshare" arrangements.
        /// </summary>
        [Description("JSS Open")]
        Open = 1,

        /// <summary>
        /// Employer wants to retain their staff, but to minimise cost calculates it might be in their best interest to close some or any of their business.
        /// </summary>
        [Description("JSS Closed")]
        Closed,

        /// <summary>
        /// For when reduced wages are provided by something other than PAYE payment(s), e.g. a contractor. This option is not calculated automatically.
        /// </summary>
        [Description("Manual")]
        Manual
    }
}
