/*
 * One labelled line of a step-by-step calculation breakdown, holding a description, a formatted
 * result, optional calculation text and notes, and display flags. Each shorter constructor chains
 * into the five-argument one, defaulting the format to String and the calculation and notes to
 * null. Result is therefore always a new StepByStepResult, even when no value is given.
 */
using System;
using System.Collections.Concurrent;
using System.Data.SQLite;
using System.Windows;

namespace Belvovan.UK.BrightPay.Data {
	public class StepByStepInstruction {
		public string Description { get; set; }

		public StepByStepResult Result { get; set; }

		public string Calculation { get; set; }

		public string Notes { get; set; }

		/// <summary>
		/// No constructor sets the style flags, so they stay false unless assigned afterwards.
		/// </summary>
		public bool IsBold { get; set; }

		public bool IsItalic { get; set; }

		public bool IsIndented { get; set; }

		public StepByStepInstruction(string description)
			: this(description, null, StepByStepInstructionValueFormat.String, null, null) { }

		public StepByStepInstruction(string description, object value)
			: this(description, value, StepByStepInstructionValueFormat.String, null, null) { }

		public StepByStepInstruction(string description, object value, StepByStepInstructionValueFormat valueFormat)
			: this(description, value, valueFormat, null, null) { }

		public StepByStepInstruction(string description, object value, string calculation)
			: this(description, value, StepByStepInstructionValueFormat.String, calculation, null) { }

		public StepByStepInstruction(string description, object value, StepByStepInstructionValueFormat valueFormat, string calculation)
			: this(description, value, valueFormat, calculation, null) { }

		public StepByStepInstruction(string description, object value, StepByStepInstructionValueFormat valueFormat, string calculation, string notes) {
			this.Description = description;
			this.Result = new StepByStepResult(value, valueFormat);
			this.Calculation = calculation;
			this.Notes = notes;
		}
	}
}
