/*
 * Validates and cleans text against letters, digits and a small punctuation set; Pattern builds
 * the validation regex and throws if assigned, while ApplyTo removes disallowed characters and
 * then leading spaces.
 */
namespace Belvovan.UK.BrightPay.Data.Validation
{
    using System.Globalization;
    using System.Text.RegularExpressions;
    using Belvovan.Windows.Validation;

    public class CharacterSetBValidationRule : RegexValidationRule
    {
        private const string validFirstNameMiddleNameSurnameCharacters = ".()/&*'-";

        public bool AllowSpaceAsFirstCharacter { get; set; }
        public override string Pattern
        {
            get
            {
                // With AllowSpaceAsFirstCharacter set, the pattern gains an optional leading space
                // before the repeated character class; escaping keeps characters such as '(' and
                // '*' literal inside the class.
                return string.Format("{0}[a-zA-Z0-9{1}]*", AllowSpaceAsFirstCharacter ? @" ?" : string.Empty, Regex.Escape(validFirstNameMiddleNameSurnameCharacters));
            }
            set
            {
                throw new System.Exception("Pattern cannot be explicity defined.");
            }
        }

        public CharacterSetBValidationRule()
        {
            AllowSpaceAsFirstCharacter = false;
            Message = "An value with invalid characters has been entered.";
        }

        public static string ApplyTo(string s, bool allowSpaceAsFirstCharacter = false)
        {
            if (s == null)
            {
                return s;
            }

            s = Regex.Replace(s, string.Format("[^a-zA-Z0-9 {0}]", Regex.Escape(validFirstNameMiddleNameSurnameCharacters)), string.Empty);

            // After the replace, the only characters that can fail this start test are spaces, so
            // the loop trims leading spaces unless they are allowed: '  Ann' becomes 'Ann'.
            while (s.Length > 0 && !Regex.IsMatch(s[0].ToString(CultureInfo.CurrentCulture), string.Format("[a-zA-Z0-9{0}{1}]", allowSpaceAsFirstCharacter ? " " : string.Empty, Regex.Escape(validFirstNameMiddleNameSurnameCharacters))))
            {
                s = s.Substring(1);
            }

            return s;
        }
    }
}
