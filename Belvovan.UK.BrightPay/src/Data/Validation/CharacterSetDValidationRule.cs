using System;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.Data.Validation
{
    /// <summary>
    /// Represents a validation rule for the HMRC Character Set D e.g. alphanumeric and most punctuation excluding *,%,; and #.
    /// </summary>
    public class CharacterSetDValidationRule : RegexValidationRule
    {
        /// <summary>
        /// Gets or sets the regular expression (Cannot be set).
        /// </summary>
        public override string Pattern 
        {
            // Escaping keeps '-' and the other punctuation literal inside the character class. The
            // pattern requires the value to start with a letter.
            get { return String.Format(@"[a-zA-Z][a-zA-Z0-9{0}]*", Regex.Escape(" .,()/&'-")); }
            // The pattern is fixed by this rule, so any attempt to set it throws.
            set { throw new Exception("Pattern cannot be explicity defined."); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CharacterSetDValidationRule"/> class.
        /// </summary>
        public CharacterSetDValidationRule()
        {
            Message = "An value with invalid characters has been entered.";
        }

        /// <summary>
        /// Strips all unallowable characters from the specified string according to the rule, and returns the result.
        /// </summary>
        /// <param name="s">The string to strip characters from.</param>
        /// <returns>The string with unallowable characters removed.</returns>
        public static string ApplyTo(string s)
        {
            if (s == null) return null;

            // Every character outside letters, digits and the allowed punctuation is deleted
            // rather than replaced. Example: "A*B#1" becomes "AB1".
            s = Regex.Replace(s, String.Format("[^a-zA-Z0-9{0}]", Regex.Escape(" .,()/&'-")), "");
            while (s.Length > 0 && !Regex.IsMatch(s.Substring(0, 1), "[a-zA-Z]")) s = s.Substring(1);
            return s;
        }
    }
}
