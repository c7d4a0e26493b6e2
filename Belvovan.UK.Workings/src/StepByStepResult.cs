/*
 * Stores a raw result value and formats it on read, according to ValueFormat and the value's
 * runtime type. The getter can therefore return a string where a decimal, int or DateTime was
 * stored. When the format is String, or does not fit the type, the raw value is returned
 * unchanged. The setter stores the raw value, so the order of the constructor assignments does not
 * matter.
 */
using System;
using System.Globalization;

namespace Belvovan.UK.Workings {
    public class StepByStepResult {
        private const String CurrencySymbol = "£";

        private Object _value;
        public Object Value {
            get {
                if(this._value == null) {
                    return null;
                } else if(this.ValueFormat == StepByStepInstructionValueFormat.N && this._value is decimal) {
                    return ((decimal)this._value).ToString("#,0.##");
                } else if(this.ValueFormat == StepByStepInstructionValueFormat.N && this._value is int) {
                    return ((int)this._value).ToString(CultureInfo.InvariantCulture);
                } else if(this.ValueFormat == StepByStepInstructionValueFormat.N02 && this._value is decimal) {
                    return ((decimal)this._value).ToString("N02");
                } else if(this.ValueFormat == StepByStepInstructionValueFormat.Monetary && this._value is decimal) {
                    return StepByStepResult.CurrencySymbol + ((decimal)this._value).ToString("N02");
                } else if(this.ValueFormat == StepByStepInstructionValueFormat.Percentage && this._value is decimal) {
                    return ((decimal)this._value * 100).ToString("#,0.##") + "%";
                } else if(this.ValueFormat == StepByStepInstructionValueFormat.Date && this._value is DateTime) {
                    return ((DateTime)this._value).ToString("d MMMM, yyyy");
                }
                return this._value;
            }
            set {
                this._value = value;
            }
        }

        public StepByStepInstructionValueFormat ValueFormat { get; set; }

        public StepByStepResult(Object value) : this(value, StepByStepInstructionValueFormat.String) {

        }

        public StepByStepResult(Object value, StepByStepInstructionValueFormat valueFormat) {
            this.Value = value;
            this.ValueFormat = valueFormat;
        }
    }
}
