/*
 * Holds one line of a step-by-step explanation: a description, a formatted result, optional
 * calculation and notes text, and display flags. Every shorter constructor chains to the
 * five-argument one, which uses the String format and null calculation and notes when they are not
 * given.
 */
using System;

namespace Belvovan.IE.Payroll
{
    public class StepByStepInstruction
    {
        public string Description { get; set; }

        public StepByStepResult Result { get; set; }

        public string Calculation { get; set; }

        public string Notes { get; set; }

        /// <summary>
        /// None of the styling flags is set by any constructor, so all three start false and must
        /// be set afterwards.
        /// </summary>
        public Boolean IsBold { get; set; }

        public Boolean IsItalic { get; set; }

        public Boolean IsIndented { get; set; }

        public StepByStepInstruction(string description)
            : this(description, null, StepByStepInstructionValueFormat.String, null, null)
        {
        }

        public StepByStepInstruction(string description, object value)
            : this(description, value, StepByStepInstructionValueFormat.String, null, null)
        {
        }

        public StepByStepInstruction(string description, object value, StepByStepInstructionValueFormat valueFormat)
            : this(description, value, valueFormat, null, null)
        {
        }

        public StepByStepInstruction(string description, object value, string calculation)
            : this(description, value, StepByStepInstructionValueFormat.String, calculation, null)
        {
        }

        public StepByStepInstruction(string description, object value, StepByStepInstructionValueFormat valueFormat, string calculation)
            : this(description, value, valueFormat, calculation, null)
        {
        }

        public StepByStepInstruction(string description, object value, StepByStepInstructionValueFormat valueFormat, string calculation, string notes)
        {
            this.Description = description;
            // A StepByStepResult is created even when value is null, so after construction Result
            // is never null and callers can read Result.Value directly.
            this.Result = new StepByStepResult(value, valueFormat);
            this.Calculation = calculation;
            this.Notes = notes;
        }
    }
}
