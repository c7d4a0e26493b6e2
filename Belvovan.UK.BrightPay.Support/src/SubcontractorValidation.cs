using System.Linq;
using System.Text.RegularExpressions;

namespace Belvovan.UK.BrightPay.Support {
  /// <summary>
  /// Validation for the dialogs managed by the SubcontractorFrom
  /// </summary>

  public class CharacterSetAValidation {
    /// <summary>
    /// The patterns have no anchors, so a caller wanting a whole-value match must add them. When a
    /// space may not come first, the second alternative still matches an empty value.
    /// </summary>
    public static string Pattern(bool allowSpaceAsFirstCharacter) {
      if (allowSpaceAsFirstCharacter) {
        return $@"[a-zA-Z0-9 {Regex.Escape(".,()/=!\"%&*;<>'+:?-")}]*";
      }

      return $@"([a-zA-Z0-9{Regex.Escape(".,()/=!\"%&*;<>'+:?-")}][a-zA-Z0-9 {Regex.Escape(".,()/=!\"%&*;<>'+:?-")}]*)|([a-zA-Z0-9{Regex.Escape(".,()/=!\"%&*;<>'+:?-")}]*)";
    }
  }

  public class CharacterSetBValidation {
    public static string Pattern(bool allowSpaceAsFirstCharacter) {
      // At most one leading space is allowed, and only when the flag is set. Spaces are not
      // allowed anywhere else.
      return $"{(allowSpaceAsFirstCharacter ? " ?" : "") }[a-zA-Z0-9{Regex.Escape(".()/&*'-")}]*";
    }
  }

  public class CharacterSetCValidation {
    public static string Pattern() {
      // The value must start with a letter, so a value of only an apostrophe or hyphen fails.
      return $"[a-zA-Z][a-zA-Z{Regex.Escape("'-")}]*";
    }
  }

  public class CharacterSetDValidation {
    public static string Pattern() {
      // A space is allowed after the first character, which must be a letter.
      return $"[a-zA-Z][a-zA-Z0-9{Regex.Escape(" .,()/&'-")}]*";
    }
  }

  public class CharacterSetGValidation {
    /// <summary>
    /// Same character set and rules as CharacterSetAValidation.
    /// </summary>
    public static string Pattern(bool allowSpaceAsFirstCharacter) {
      if (allowSpaceAsFirstCharacter) {
        return $@"[a-zA-Z0-9 {Regex.Escape(".,()/=!\"%&*;<>'+:?-")}]*";
      }

      return $@"([a-zA-Z0-9{Regex.Escape(".,()/=!\"%&*;<>'+:?-")}][a-zA-Z0-9 {Regex.Escape(".,()/=!\"%&*;<>'+:?-")}]*)|([a-zA-Z0-9{Regex.Escape(".,()/=!\"%&*;<>'+:?-")}]*)";
    }
  }

  public class CharacterSetHValidation {
    public static string Pattern() {
      // The value starts with a letter. Spaces, dots, apostrophes and hyphens may follow.
      return $"[a-zA-Z][a-zA-Z{Regex.Escape(" .'-")}]*";
    }
  }

  #region ExternalDataValidation

  /// <summary>
  /// The regular expression and additional checks need for a valid UK employer's contracted-out number
  /// </summary>
  public class UkEmployerContractedOutNumberValidation {
    public const string Pattern = @"E3[0-9]{6}[A-Z]";
    private const int Modulus19CheckConstant = 37;

    /// <summary>
    /// Runs the modulus 19 check
    /// </summary>
    public static bool RunAdditionalChecks(string value) {
      // For standard algorithm see:
      // 		https://www.gov.uk/guidance/paye-manual-pm45032-making-the-modulus-19-check

      // Modulus 19 calc for the check letter
      var numbers = value.Substring(1, 7).ToCharArray().Select(e => int.Parse(e.ToString()));
      // The seven digits after 'E' are weighted 8 down to 2. The counter is captured, so the
      // sequence must be summed exactly once. Example: for E3123456 the weighted sum is
      // 3*8+1*7+2*6+3*5+4*4+5*3+6*2 = 101. Adding 37 gives 138, and 138 % 19 = 5, so index 5 of
      // the lookup is expected at position 8.
      var multiplier = 8;
      var mod19Total = numbers.Sum(i => i * multiplier--) + Modulus19CheckConstant;
      const string checkLookup = "ABCDEFHJKLMNPQRTWXY";
      var mod19Check = checkLookup[mod19Total % 19];
      return value[8] == mod19Check;
    }
  }

  /// <summary>
  /// The regular expression and additional checks need for a valid UK Accounts Office (HMRC) reference (number)
  /// </summary>
  public class UkAccountsOfficeReferenceValidation {
    public const string Pattern = @"((00[1-9])|([0-9][1-9][0-9])|([1-9][0-9][0-9]))P[A-Z][0-9]{7}[0-9X]([0-9]{2}((0[1-9])|(1[0-3])))?";
    private const int Modulus23CheckConstant = 576;

    /// <summary>
    /// Runs the modulus 23 check
    /// </summary>
    public static bool RunAdditionalChecks(string value) {

      // Index 12 is the 13th character and index 5 is the 6th character. Index 4 holds the check
      // letter, which is why the digit run starts at index 5.
      if (value.StartsWith("961") && value[12] == 'X' && value[5] != '0') {
        // The 6th character must be zero for Self Assessment numbers
        return false;
      }

      if (!value.StartsWith("961")) {
        // The 13th character must be numeric for non Self Assessment accounts office references
        if (!Regex.IsMatch(value[12].ToString(), "[0123456789]")) {
          return false;
        }
      }

      // For standard algorithm see:
      // 		https://www.gov.uk/guidance/paye-manual-pm45015-payment-check-duty-to-notify-supplement
      var mod23Total = Modulus23CheckConstant;
      // Numbers are calculated from RIGHT to LEFT not LEFT to RIGHT:
      var numbers = value.Substring(0, 3).ToCharArray().Reverse().Select(e => int.Parse(e.ToString())).ToList();
      // For an 'X' reference, ten digits are weighted 11 down to 2 and 41 is added. Otherwise
      // eleven digits are weighted 11 down to 1. The three leading digits are reversed before
      // weighting.
      if (value[12] == 'X') {

        // Self assessment ref:
        // Remove check letter from calc
        numbers.AddRange(value.Substring(5, 7).ToCharArray().Select(e => int.Parse(e.ToString())));
        mod23Total += 41;
      } else {
        numbers.AddRange(value.Substring(5, 8).ToCharArray().Select(e => int.Parse(e.ToString())));
      }
      // The counter is captured by the lambda, so the list must be summed only once.
      var multiplier = 11;
      var remainder = numbers.Sum(i => i * multiplier--) + mod23Total;
      const string checkLookup = "ABCDEFGHXJKLMNYPQRSTZVW";
      var mod23Check = checkLookup[remainder % 23];

      // The optional trailing four digits in Pattern take no part in the check.
      return value[4] == mod23Check;
    }
  }

  #endregion
}
