/*
 * Display formats for step-by-step instruction values; String is the zero default.
 */
using System;

namespace Belvovan.UK.Payroll
{
    public enum StepByStepInstructionValueFormat
    {
        String,
        N,
        N02,
        Monetary,
        Percentage,
        Date
    }
}
