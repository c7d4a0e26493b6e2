/*
 * Limits text to ASCII letters, space, full stop, apostrophe and hyphen, starting with a letter.
 * ApplyTo cleans a string by removing other characters and then any leading non-letters.
 */
namespace Belvovan.UK.BrightPay.Data.Validation {
	using System;
	using System.Text.RegularExpressions;
	using Belvovan.Windows.Validation;
	using Belvovan.Windows;

	public sealed class CharacterSetHValidationRule : RegexValidationRule {

		/// <summary>
		/// Exposed so other code can reuse the same pattern; Regex.Escape keeps the space and full
		/// stop literal inside the character class.
		/// </summary>
		public static readonly string DefaultPattern = string.Format("[a-zA-Z][a-zA-Z{0}]*", Regex.Escape(@" .'-"));

		public CharacterSetHValidationRule() {
			Message = @"An value with invalid characters has been entered.";
			Pattern = DefaultPattern;
		}

		/// <summary>
		/// Null is returned unchanged; " .j. Smith!" becomes "j. Smith" because the "!" is removed
		/// and then the leading space and full stop.
		/// </summary>
		public static string ApplyTo(string s) {
			if (s == null) {
				return s;
			}

			s = Regex.Replace(s, string.Format("[^a-zA-Z{0}]", Regex.Escape(@" .'-")), "");
			while (s.Length > 0 && !Regex.IsMatch(s.Substring(0, 1), "[a-zA-Z]")) {
				s = s.Substring(1);
			}

			return s;
		}
	}
}
