/*
 * Display formats that StepByStepResult applies when a value is read.
 */
using System;

namespace Belvovan.UK.Workings {
    public enum StepByStepInstructionValueFormat {
        String,
        N,
        N02,
        Monetary,
        Percentage,
        Date,
    }
}
