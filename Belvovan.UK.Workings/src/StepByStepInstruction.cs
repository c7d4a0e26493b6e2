/*
 * Describes one line of a step-by-step working. It holds a description, a result value with its
 * display format, optional calculation and notes text, and bold, italic and indent flags that
 * default to false. Every constructor chains to the five-argument one, so Result is always
 * created, even for a null value. An omitted format defaults to String, which leaves the value
 * unformatted.
 */
using System;

namespace Belvovan.UK.Workings {
    public class StepByStepInstruction {
        public string Description { get; set; }
        public StepByStepResult Result { get; set; }
        public string Calculation { get; set; }
        public string Notes { get; set; }
        public bool IsBold { get; set; }
        public bool IsItalic { get; set; }
        public bool IsIndented { get; set; }

        public StepByStepInstruction(string description) : this(description, null, StepByStepInstructionValueFormat.String, null, null) {

        }

        public StepByStepInstruction(string description, object value) : this(description, value, StepByStepInstructionValueFormat.String, null, null) {

        }

        public StepByStepInstruction(string description, object value, StepByStepInstructionValueFormat valueFormat) : this(description, value, valueFormat, null, null) {

        }

        /// <summary>
        /// A string third argument selects this calculation overload, while a format enum selects
        /// the one above.
        /// </summary>
        public StepByStepInstruction(string description, object value, string calculation) : this(description, value, StepByStepInstructionValueFormat.String, calculation, null) {

        }

        public StepByStepInstruction(string description, object value, StepByStepInstructionValueFormat valueFormat, string calculation) : this(description, value, valueFormat, calculation, null) {

        }

        public StepByStepInstruction(string description, object value, StepByStepInstructionValueFormat valueFormat, string calculation, string notes) {
            this.Description = description;
            this.Result = new StepByStepResult(value, valueFormat);
            this.Calculation = calculation;
            this.Notes = notes;
        }
    }
}
