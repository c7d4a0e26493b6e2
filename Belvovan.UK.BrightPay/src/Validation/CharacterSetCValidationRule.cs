using System;
using System.Text.RegularExpressions;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.Validation
{
    public class CharacterSetCValidationRule : RegexValidationRule
    {
        public override string Pattern
        {
            get
            {
                // One leading letter, then letters, apostrophes or hyphens; "O'Neil" matches,
                // "-Smith" does not.
                return @"[a-zA-Z][a-zA-Z" + Regex.Escape(@"'-") + @"]*";
            }
            // ReSharper disable ValueParameterNotUsed
            set
            // ReSharper restore ValueParameterNotUsed
            {
                // The regular expression is fixed - this is an all-in-one validation rule.
                throw new Exception("Pattern cannot be explicity defined.");
            }
        }

        public CharacterSetCValidationRule()
        {
            Message = "An value with invalid characters has been entered.";
        }


        /// <summary>
        /// Returns null for null input; otherwise strips disallowed characters, then leading
        /// apostrophes and hyphens, e.g. "-'Ann Lee" becomes "AnnLee".
        /// </summary>
        public static string ApplyTo(string s)
        {
            if (s == null)
                return null;

            // Remove invalid characters
            s = Regex.Replace(s, "[^a-zA-Z" + Regex.Escape(@"'-") + "]", "");

            while (s.Length > 0 && !Regex.IsMatch(s.Substring(0, 1), @"[a-zA-Z]"))
            {
                // Remove leading invalid characters
                s = s.Substring(1);
            }

            return s;
        }

    }
}
