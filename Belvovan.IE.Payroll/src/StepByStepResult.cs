/*
 * Stores a raw value together with a display format. The Value getter renders the value as a
 * string for the matching format and type, and otherwise hands back the raw object. The setter
 * stores the value unformatted, so the rendering follows whatever ValueFormat holds when Value is
 * read.
 */
using System;
using System.Globalization;

namespace Belvovan.IE.Payroll
{
    public class StepByStepResult
    {
        private const string CurrencySymbol = "€";

        private object _value;

        public object Value
        {
            // The format checks run in order. A format paired with an unexpected type, for example
            // Monetary with an int, falls through and returns the raw object.
            get
            {
                if (this._value == null)
                {
                    return null;
                }

                if (this.ValueFormat == StepByStepInstructionValueFormat.N && this._value is decimal)
                {
                    // The pattern drops trailing zeros and uses the current culture's separators,
                    // so 1234.5 renders as "1,234.5" and 1234 as "1,234".
                    return ((decimal)this._value).ToString("#,0.##");
                }

                if (this.ValueFormat == StepByStepInstructionValueFormat.N && this._value is int)
                {
                    return ((int)this._value).ToString(CultureInfo.InvariantCulture);
                }

                if (this.ValueFormat == StepByStepInstructionValueFormat.N02 && this._value is decimal)
                {
                    return ((decimal)this._value).ToString("N02");
                }

                if (this.ValueFormat == StepByStepInstructionValueFormat.Monetary && this._value is decimal)
                {
                    // Always shows two decimals after the euro symbol, so 1234.5 renders as
                    // "€1,234.50".
                    return CurrencySymbol + ((decimal)this._value).ToString("N02");
                }

                if (this.ValueFormat == StepByStepInstructionValueFormat.Percentage && this._value is decimal)
                {
                    // Expects a fraction: 0.205 renders as "20.5%".
                    return (((decimal)this._value) * 100m).ToString("#,0.##") + "%";
                }

                if (this.ValueFormat == StepByStepInstructionValueFormat.Date && this._value is DateTime)
                {
                    // Renders a two-digit day, the full month name in the current culture, a comma
                    // and a four-digit year.
                    return ((DateTime)this._value).ToString("dd MMMM, yyyy");
                }

                return this._value;
            }

            set
            {
                this._value = value;
            }
        }

        public StepByStepInstructionValueFormat ValueFormat { get; set; }

        public StepByStepResult(object value)
            : this(value, StepByStepInstructionValueFormat.String)
        {
        }

        public StepByStepResult(object value, StepByStepInstructionValueFormat valueFormat)
        {
            this.Value = value;
            this.ValueFormat = valueFormat;
        }
    }
}
