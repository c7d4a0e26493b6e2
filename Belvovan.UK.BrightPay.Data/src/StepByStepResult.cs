/*
 * Holds a raw value and formats it on every read of Value according to ValueFormat. A value whose
 * type does not fit the chosen format is returned unchanged. The stored value and the format can
 * be changed independently at any time.
 */
using System;
using System.Globalization;
using System.Collections.Concurrent;
using System.Data.SQLite;
using System.Windows;

namespace Belvovan.UK.BrightPay.Data {
	public class StepByStepResult {
		private object _value;

		public object Value {
			get {
				if (_value == null) {
					return null;
				}

				// For example, 1234.5m gives "1,234.5". This and the other string formats follow
				// the current culture, except the int case, which uses the invariant culture.
				if (ValueFormat == StepByStepInstructionValueFormat.N && _value is decimal) {
					return ((decimal)_value).ToString("#,0.##");
				}

				if (ValueFormat == StepByStepInstructionValueFormat.N && _value is int) {
					return ((int)_value).ToString(CultureInfo.InvariantCulture);
				}

				if (ValueFormat == StepByStepInstructionValueFormat.N02 && _value is decimal) {
					return ((decimal)_value).ToString("N02");
				}

				if (ValueFormat == StepByStepInstructionValueFormat.Monetary && _value is decimal) {
					// For example, 12.5m gives "£12.50".
					return "£" + ((decimal)_value).ToString("N02");
				}

				if (ValueFormat == StepByStepInstructionValueFormat.Percentage && _value is decimal) {
					// The stored fraction is scaled, so 0.125m gives "12.5%".
					return (((decimal)_value) * 100).ToString("#,0.##") + "%";
				}

				if (ValueFormat == StepByStepInstructionValueFormat.NumberDecimal3DecimalPlaces && _value is decimal) {
					return ((decimal)_value).ToString("N03");
				}

				if (ValueFormat == StepByStepInstructionValueFormat.Percent2DecimalPlaces && _value is decimal) {
					return (((decimal)_value) * 100).ToString("N02") + "%";
				}

				if (ValueFormat == StepByStepInstructionValueFormat.Date && _value is DateTime) {
					return ((DateTime)_value).ToString("dd MMMM, yyyy");
				}

				// Mismatches fall through, for example an int with Monetary format is returned
				// unformatted.
				return _value;
			}
			set {
				_value = value;
			}
		}

		public StepByStepInstructionValueFormat ValueFormat { get; set; }

		public StepByStepResult(object value)
			: this(value, StepByStepInstructionValueFormat.String) { }

		public StepByStepResult(object value, StepByStepInstructionValueFormat valueFormat) {
			// Only the raw value is stored, so the order of these two assignments does not matter.
			this.Value = value;
			this.ValueFormat = valueFormat;
		}
	}
}
