using System;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Belvovan.Windows.Validation
{
    /// <summary>
    ///     Abstract base class for concrete validation rules that can be applied to WPF controls.
    /// </summary>
    /// <remarks>
    ///     <para>
    ///         This abstract base class for all concrete validation rule classes can be applied to WPF controls to validate
    ///         their content e.g. on their content property.
    ///     </para>
    /// </remarks>
    public abstract class ValidationRule : System.Windows.Controls.ValidationRule
    {
        /// <summary>
        ///     Gets or sets whether an error condition will be logged to debug/console for this rule.
        /// </summary>
        public bool IsLogged { get; set; }

        /// <summary>
        ///     Gets or sets the validation message to return when the rule fails.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        ///     Gets or sets the validation message to return when the rule fails and it is required and its value is empty.
        /// </summary>
        public string IsNullOrEmptyMessage { get; set; }

        /// <summary>Gets or sets additional information to accompany the validation error.</summary>
        public string AdditionalInformation { get; set; }

        /// <summary>Gets or sets is the field is required and its value is empty.</summary>
        /// <value>
        ///     <c>true</c> if [is null or empty allowed]; otherwise, <c>false</c>.
        /// </value>
        public bool IsNullOrEmptyAllowed { get; set; }

        /// <summary>
        ///     Default constructor.
        /// </summary>
        protected ValidationRule()
        {
            // Validation also runs when the target is first bound, so required fields show as
            // invalid before the user edits them.
            this.ValidatesOnTargetUpdated = true;
        }

        /// <summary>
        ///     Validates the specified <paramref name="value" /> against the validation rule
        ///     provided by a concrete implementation of a sub-class.
        /// </summary>
        /// <param name="value">The value to be validated.</param>
        /// <param name="cultureInfo">The culture information.</param>
        /// <returns>
        ///     A <see cref="System.Windows.Controls.ValidationResult">System.Windows.Controls.ValidationResult</see>.
        /// </returns>
        public sealed override System.Windows.Controls.ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // bind the model and property...
            value = this.GetBoundValue(value);

            // Check is the value hasn't been bound i.e. its UnsetValue...
            if (value == DependencyProperty.UnsetValue)
            {
                // UnsetValue means no value was produced by the binding, and it is treated as
                // valid rather than as empty.
                if (this.IsLogged)
                {
                    Console.WriteLine("{UnsetValue}");
                }

                // valid result...
                return System.Windows.Controls.ValidationResult.ValidResult;
            }

            // log it...
            if (this.IsLogged)
            {
                Console.WriteLine("value: [" + value + "]");
            }

            // allow nulls...
            if ((value == null) || (value.ToString().Length == 0))
            {
                // An empty string counts the same as null. Process is never called for either, so
                // derived rules need not handle them.
                if (this.IsLogged)
                {
                    Console.WriteLine("IsNullOrEmptyAllowed? " + this.IsNullOrEmptyAllowed);
                }

                // is it allowed...
                if (!this.IsNullOrEmptyAllowed)
                {
                    // get the validation result with the is not null or empty message...
                    return new System.Windows.Controls.ValidationResult(false,
                        new ErrorContent(this.IsNullOrEmptyMessage ?? this.Message, this.AdditionalInformation));
                }

                // Empty values are accepted only when IsNullOrEmptyAllowed is set. The default
                // false makes every rule a required-field check as well.
                return System.Windows.Controls.ValidationResult.ValidResult;
            }

            // log it...
            if (this.IsLogged)
            {
                // Process is called once for logging and again for the result, so a rule with side
                // effects runs them twice when IsLogged is set.
                Console.WriteLine("Process(): " + this.Process(value, cultureInfo));
            }

            // check is the rule fails...
            if (!this.Process(value, cultureInfo))
            {
                // get the validation result with the rule message...
                return new System.Windows.Controls.ValidationResult(false,
                    new ErrorContent(this.Message, this.AdditionalInformation));
            }

            // valid result...
            return System.Windows.Controls.ValidationResult.ValidResult;
        }

        /// <summary>
        /// Method to accept a value and identify the request to validate the bound value and process that.
        /// </summary>
        /// <param name="value">
        /// Value to be retrieved.
        /// </param>
        /// <returns>
        /// A refffection that retrieves the value of the Model and Property.
        /// </returns>
        protected object GetBoundValue(object value)
        {
            // When the rule is set to validate a BindingExpression, the value is read from the
            // model property by reflection instead of from the control.
            if (value is BindingExpression)
            {
                // get a reference to the BindingExpression...
                BindingExpression expression = (BindingExpression) value;

                // get a reference tot the Model (object) that is to be validated...
                object model = expression.DataItem;
                if (model == null)
                {
                    // With no data item or path, null is returned, and null then goes through the
                    // empty-value check.
                    return null;
                }

                // get the name of the Property...
                string nameOfProperty = expression.ParentBinding?.Path?.Path;
                if (nameOfProperty == null)
                {
                    return null;
                }
                
                // A nested or indexed path names no single property, so no value is produced...
                PropertyInfo property = model.GetType().GetProperty(nameOfProperty);
                if (property == null)
                {
                    return DependencyProperty.UnsetValue;
                }

                // return a reflection that contains the value of the Model and Property...
                return property.GetValue(model, null);
            }

            return value;
        }

        /// <summary>
        /// Abstract method to be implemented by derivations to process an entsred value and run the specific validation process.
        /// </summary>
        /// <param name="value">
        /// Value to be validated.
        /// </param>
        /// <param name="cultureInfo">
        /// Culture information to be used for the validation.
        /// </param>
        /// <returns>
        /// True if the value passes the validation process, otherwise falls.
        /// </returns>
        public abstract bool Process(object value, CultureInfo cultureInfo);
    }
}
