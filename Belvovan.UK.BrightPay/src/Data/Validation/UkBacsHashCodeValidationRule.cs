/*
 * Validation rule that reuses the regex checking of its base class to check a BACS hash code, with
 * a fixed error message.
 */
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.Data.Validation
{
    public sealed class UkBacsHashCodeValidationRule : RegexValidationRule
    {
        /// <summary>
        /// Matches a slash followed by exactly three letters, digits, slashes, hyphens or dots.
        /// </summary>
        public const string DefaultPattern = @"/[A-Za-z0-9/\-\.]{3}";

        public UkBacsHashCodeValidationRule()
        {
            Message = "An invalid BACS hash code has been entered.";
            Pattern = DefaultPattern;
        }
    }
}
