using System.Text.RegularExpressions;

namespace Belvovan.Windows.Validation
{
    /// <summary>
    /// Checks that a value entered against a regular expression.
    /// </summary>
    public class RegexValidationRule : StringValidationRule
    {
        /// <summary>Regular expression pattern.</summary>
        public virtual string Pattern { get; set; }

        /// <summary>
        /// Default constructor for rule, sets the default validation message.
        /// </summary>
        public RegexValidationRule()
        {
            // Derived rules replace this message in their own constructors, which run after this
            // one.
            this.Message = "An invalid value has been entered";
        }

        /// <inheritdoc />
        public override bool ValidateString(string value)
        {
            // test the supplied value against the regular expression pattern and return the result.
            return Regex.IsMatch(value, "^(?:" + this.Pattern + ")$");
        }
    }
}
