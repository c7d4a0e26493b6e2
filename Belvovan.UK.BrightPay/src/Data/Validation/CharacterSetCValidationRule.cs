/*
 * Limits text to ASCII letters, apostrophe and hyphen, starting with a letter. The pattern is
 * fixed, and ApplyTo cleans a string by removing other characters and then any leading
 * non-letters.
 */
namespace Belvovan.UK.BrightPay.Data.Validation {
	using System;
	using System.Text.RegularExpressions;
	using Belvovan.Windows.Validation;
	using Belvovan.Windows;

	public class CharacterSetCValidationRule : RegexValidationRule {
		public override string Pattern {
			get {
				return string.Format("[a-zA-Z][a-zA-Z{0}]*", Regex.Escape(@"'-"));
			}
			// Assigning a pattern always throws, so the rule cannot be given a different character
			// set.
			set {
				throw new Exception("Pattern cannot be explicity defined.");
			}
		}

		public CharacterSetCValidationRule() {
			Message = @"An value with invalid characters has been entered.";
		}

		/// <summary>
		/// Null is returned unchanged; "-O'Neil 3" becomes "O'Neil" because the space and digit are
		/// removed first, then the leading hyphen.
		/// </summary>
		public static string ApplyTo(string s) {
			if (s == null) {
				return s;
			}

			s = Regex.Replace(s, string.Format("[^a-zA-Z{0}]", Regex.Escape(@"'-")), "");
			while (s.Length > 0 && !Regex.IsMatch(s.Substring(0, 1), "[a-zA-Z]")) {
				s = s.Substring(1);
			}

			return s;
		}
	}
}
