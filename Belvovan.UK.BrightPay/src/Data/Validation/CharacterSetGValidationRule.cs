/*
 * Validates and cleans text against letters, digits and a wider punctuation set; unlike set B,
 * ApplyTo here also strips leading punctuation, since only letters, digits and optionally a space
 * may start the value.
 */
namespace Belvovan.UK.BrightPay.Data.Validation
{
    using System.Globalization;
    using System.Text.RegularExpressions;
    using Belvovan.Windows.Validation;

    public class CharacterSetGValidationRule : RegexValidationRule
    {
        private const string validCharacters = ".,()/=!\"%&*;<>'+:?-";

        public bool AllowSpaceAsFirstCharacter { get; set; }
        public override string Pattern
        {
            get
            {
                // Without a leading space allowed, the first alternative needs an allowed
                // non-space first character and then permits spaces; the second matches runs with
                // no spaces at all, including the empty string.
                if (!AllowSpaceAsFirstCharacter)
                {
                    return string.Format(
                        "([a-zA-Z0-9{0}][a-zA-Z0-9 {0}]*)|([a-zA-Z0-9{0}]*)",
                        Regex.Escape(validCharacters));
                }
                else
                {
                    return string.Format(
                        "[a-zA-Z0-9 {0}]*",
                        Regex.Escape(validCharacters));
                }
            }
            set
            {
                throw new System.Exception("Pattern cannot be explicity defined.");
            }
        }

        public CharacterSetGValidationRule()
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

            s = Regex.Replace(s, string.Format("[^a-zA-Z0-9 {0}]", Regex.Escape(validCharacters)), string.Empty);

            // The start test omits the punctuation set, so ApplyTo("  -Ab") gives "Ab" while
            // ApplyTo(" -Ab", true) keeps " -Ab" because its space may start the value.
            while (s.Length > 0 && !Regex.IsMatch(s[0].ToString(CultureInfo.CurrentCulture), "[a-zA-Z0-9" + (allowSpaceAsFirstCharacter ? " " : string.Empty) + "]"))
            {
                s = s.Substring(1);
            }

            return s;
        }
    }
}
