using System;
using System.Globalization;

namespace Belvovan.Windows.Validation
{
    /// <summary>
    /// Base class for string validation rules.
    /// </summary>
    public class StringValidationRule : ValidationRule
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public StringValidationRule()
        {
            // Base message used when no derived rule sets its own.
            this.Message = "A value has not been entered for a required field.";
        }

        /// <inheritdoc />
        public override Boolean Process(Object value, CultureInfo cultureInfo)
        {
            // convert supplied value to a string value...
            string strValue = value.ToString();

            // pass the string value to the validation routine...
            return ValidateString(strValue);
        }

        /// <summary>
        /// Method to validate a supplied string value, returning true if it is valid.
        /// </summary>
        /// <param name="value">
        /// String value to be validated.
        /// </param>
        /// <returns>
        /// True if the string is valid, otherwise false.
        /// </returns>
        public virtual bool ValidateString(string value)
        {
            // if not overridden in a derived class, the value will be seen as valid...
            return true;
        }
    }
}
