/*
 * Enumerates the six value formats a step-by-step instruction can carry.
 */
namespace Belvovan.IE.Payroll {
    public enum StepByStepInstructionValueFormat {
        String,
        N,
        N02,
        Monetary,
        Percentage,
        Date,
    }
}
