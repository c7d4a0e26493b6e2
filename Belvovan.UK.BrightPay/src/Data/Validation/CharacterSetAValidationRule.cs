/*
 * Validation rule limited to letters, digits, space and a fixed punctuation set. Pattern is
 * rebuilt from AllowSpaceAsFirstCharacter each time it is read and cannot be set. ApplyTo cleans a
 * string toward the same set rather than rejecting it.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Interop;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.Data.Validation {
	public class CharacterSetAValidationRule : RegexValidationRule {
		public bool AllowSpaceAsFirstCharacter { get; set; }

		public override string Pattern {
			get {
				if (!this.AllowSpaceAsFirstCharacter) {
					// The first alternative requires a non-space first character; the second also
					// matches an empty value.
					return string.Format("([a-zA-Z0-9{0}][a-zA-Z0-9 {0}]*)|([a-zA-Z0-9{0}]*)", Regex.Escape(".,()/=!\"%&*;<>'+:?-"));
				}

				return string.Format("[a-zA-Z0-9 {0}]*", Regex.Escape(".,()/=!\"%&*;<>'+:?-"));
			}
			set {
				throw new Exception("Pattern cannot be explicity defined.");
			}
		}

		public CharacterSetAValidationRule()
			: base() {
			this.AllowSpaceAsFirstCharacter = false;
			this.Message = "An value with invalid characters has been entered.";
		}

		public static string ApplyTo(string s, bool allowSpaceAsFirstCharacter = false) {
			if (s == null) {
				return null;
			}

			// Every character outside the allowed set is removed first.
			s = Regex.Replace(s, string.Format("[^a-zA-Z0-9 {0}]", Regex.Escape(".,()/=!\"%&*;<>'+:?-")), "");

			// Leading characters are then dropped until a letter or digit (or a space, when
			// allowed) comes first, so "(- ab" becomes "ab" by default.
			while (s.Length > 0 && !Regex.IsMatch(s.Substring(0, 1), "[a-zA-Z0-9" + (allowSpaceAsFirstCharacter ? " " : "") + "]")) {
				s = s.Substring(1);
			}

			return s;
		}
	}
}
