/*
 * Validates Eircodes by pattern, and PPS numbers by pattern plus a modulus 23 check character.
 * IsValidPpsNumber matches PpsNumberPattern first, then calls CheckModulus23, which weights the
 * digits and picks the expected check letter from PpsNumberChars. For empty or null input both
 * checks return the caller's isNullOrEmptyAllowed flag.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Belvovan.IE.Workings
{
    public static class Validation
    {
        #region IsValidEircode

        public static bool IsValidEircode(string value, bool isNullOrEmptyAllowed = false)
        {
            if (string.IsNullOrEmpty(value))
            {
                return isNullOrEmptyAllowed;
            }
            var routingKey = @"([ACDEFHKNPRTVWXY][0-9][0-9])|(D6W)";
            var uniqueIdentifier = @"[0-9ACDEFHKNPRTVWXY]{4}";
            var pattern = @"(" + routingKey + @") ?" + uniqueIdentifier;
            // Matching is case-sensitive and anchored, and one optional space may separate the
            // routing key from the last four characters.
            return Regex.IsMatch(value, "^" + pattern + "$");
        }

        #endregion

        #region IsValidPpsNumber

        public static bool IsValidPpsNumber(string value, bool isNullOrEmptyAllowed = false)
        {
            if (string.IsNullOrEmpty(value))
            {
                return isNullOrEmptyAllowed;
            }
            if (Regex.IsMatch(value, "^" + PpsNumberPattern + "$"))
            {
                if (!CheckModulus23(value))
                {
                    // When the full value fails, a nine-character value ending in T, W or X gets
                    // one more try on its first eight characters alone.
                    if (value.Length == 9 && (value[8] == 'T' || value[8] == 'W' || value[8] == 'X'))
                    {
                        return CheckModulus23(value.Substring(0, 8));
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        public const String PpsNumberPattern = "[0-9]{7}[A-W][A-X]?";

        #endregion

        #region CheckModulus23

        private static readonly char[] PpsNumberChars = new[] { 'W', 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V' };

        private static bool CheckModulus23(string value)
        {
            // Digits are weighted from the right, the last by 2 up to the first by 8, and a ninth
            // character found in PpsNumberChars adds its index weighted by 9. For 1234567 the sum
            // is 14+18+20+20+18+14+8 = 112, and 112 mod 23 = 20 selects T, so 1234567T passes.
            var numberAsList = value.Substring(0, 7).ToCharArray().Reverse().Select(e => int.Parse(e.ToString())).ToList();
            if (value.Length == 9 && PpsNumberChars.Contains(value[8]))
            {
                numberAsList.Add(Array.IndexOf(PpsNumberChars, value[8]));
            }
            var multiplier = 2;
            var mod = numberAsList.Sum(i => i * multiplier++) % 23;
            return value[7] == PpsNumberChars[mod];
        }

        #endregion
    }
}
