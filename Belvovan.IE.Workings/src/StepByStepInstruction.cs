/*
 * Records one explained step of a calculation: a description, a formatted result, optional
 * calculation text and notes, and display flags. Each shorter constructor forwards to a longer
 * one, filling in a null value, the String format, a null calculation or null notes. Every path
 * ends at the five-argument constructor.
 */
using System;

namespace Belvovan.IE.Workings
{
    public class StepByStepInstruction
    {
        public StepByStepInstruction(String description) : this(description, null, StepByStepInstructionValueFormat.String)
        {
        }

        public StepByStepInstruction(String description, Object value) : this(description, value, StepByStepInstructionValueFormat.String)
        {
        }

		public StepByStepInstruction(String description, Object value, StepByStepInstructionValueFormat valueFormat) : this(description, value, valueFormat, null)
		{
		}

		public StepByStepInstruction(String description, Object value, String calculation) : this(description, value, StepByStepInstructionValueFormat.String, calculation)
		{
		}
		
		public StepByStepInstruction(String description, Object value, StepByStepInstructionValueFormat valueFormat, String calculation) : this(description, value, valueFormat, calculation, null)
		{
		}

		/// <summary>
		/// The value and format are kept only inside a new StepByStepResult, and the bold, italic
		/// and indent flags start false.
		/// </summary>
		public StepByStepInstruction(String description, Object value, StepByStepInstructionValueFormat valueFormat, String calculation, String notes)
		{
			this.Description = description;
			this.Result = new StepByStepResult(value, valueFormat);
			this.Calculation = calculation;
			this.Notes = notes;
		}

        public String Description { get; set; }
		public StepByStepResult Result { get; set; }
		public String Calculation { get; set; }
		public String Notes { get; set; }
		public bool IsBold { get; set; }
		public bool IsItalic { get; set; }
		public bool IsIndented { get; set; }
	}
}
