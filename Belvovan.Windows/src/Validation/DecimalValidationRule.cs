using System;
using System.Globalization;
using System.Windows;
using Belvovan.Utilities;

namespace Belvovan.Windows.Validation
{
    /// <summary>
    /// Checks that supplied value is a valid decimal value. The value can additionally be checked against a minimum and maximum.
    /// </summary>
    public class DecimalValidationRule : ValidationRule
    {
        /// <summary>
        /// Limits default to the monetary range, so a rule declared without MinValue or MaxValue
        /// still rejects out-of-range amounts.
        /// </summary>
        private Decimal _minValue = DecimalUtilities.MinMonetaryDecimalTerm;
        private Decimal _maxValue = DecimalUtilities.MaxMonetaryDecimalTerm;

        /// <summary>
        /// Minimum value an entered value can be.
        /// </summary>
        public Decimal MinValue
        {
            get
            {
                return _minValue;
            }

            set
            {
                _minValue = value;
            }
        }

        /// <summary>
        /// Maximum value an entered value can be.
        /// </summary>
        public Decimal MaxValue
        {
            get
            {
                return _maxValue;
            }

            set
            {
                _maxValue = value;
            }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DecimalValidationRule()
        {
            this.Message = "An invalid number has been entered.";
        }
        
        /// <inheritdoc />
        public override Boolean Process(Object value, CultureInfo cultureInfo)
        {
            // check whether the number is valid and within the specified range...
            if (!Decimal.TryParse(Convert.ToString(value, cultureInfo), System.Globalization.NumberStyles.Any, cultureInfo, out decimal decimalValue))
            {
                // Text that does not parse under the supplied culture fails. NumberStyles.Any
                // accepts currency symbols, thousands separators and exponents, so "£1,250.00"
                // parses as 1250.00.
                return false;
            }
            // Both limits are inclusive. With MinValue 0 and MaxValue 100, the values 0 and 100
            // pass and 100.01 fails.
            return (decimalValue >= this.MinValue && decimalValue <= this.MaxValue);
        }
    }
}
