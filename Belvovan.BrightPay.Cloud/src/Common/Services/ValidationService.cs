/*
 * Checks UK National Insurance numbers, Eircodes, PPS numbers, bank account numbers and sort codes
 * against anchored regular expressions that are built once in static fields. Only the PPS check
 * adds a checksum. Matching is case-sensitive, and spaces are accepted only where a pattern allows
 * them. A null value makes Regex.IsMatch throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Belvovan.BrightPay.Cloud.Common.Services
{
    public static class ValidationService
    {
        #region UK NATIONAL INSURANCE

        /// <summary>
        /// The prefix is a two-letter pair from allowed letter sets, followed by three digit pairs,
        /// each optionally preceded by a space. The final character is A–D or a space.
        /// </summary>
        private static string ukNiPattern = "^(([ACEHJLMOPRSWXY][A-CEGHJ-NPR-TW-Z]|B[A-CEHJ-NPR-TW-Z]|G[ACEGHJ-NPR-TW-Z]|[KT][A-CEGHJ-MPR-TW-Z]|N[A-CEGHJL-NPR-SW-Z]|Z[A-CEGHJ-NPR-TW-Y]) ?[0-9]{2} ?[0-9]{2} ?[0-9]{2} ?[A-D ])$";
        private static Regex ukNiRegex = new Regex(ukNiPattern);

        public static bool IsValidUkNationalInsuranceNumber(string value)
        {
            return ukNiRegex.IsMatch(value);
        }

        #endregion

        #region EIR CODE

        private static string eircodePattern = "^((([ACDEFHKNPRTVWXY][0-9][0-9])|(D6W)) ?[0-9ACDEFHKNPRTVWXY]{4})$";
        private static Regex eirCodeRegex = new Regex(eircodePattern);

        public static bool IsValidEirCode(string value)
        {
            return eirCodeRegex.IsMatch(value);
        }

        #endregion

        #region PPS (IE) NUMBER

        private static string iePpsNumberPattern = "^([0-9]{7}[A-W][A-SU-W]?)$";
        private static Regex iePpsRegex = new Regex(iePpsNumberPattern);

        private static readonly char[] iePpsChars = new [] { 'W', 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V'};

        public static bool IsValidIePpsNumber(string value)
        {
            // The regex runs first, so the first seven characters are digits when int.Parse runs.
            // A nine-character value ending in W also passes if its first eight characters pass
            // the check on their own.
            return iePpsRegex.IsMatch(value) && (CheckModulus23(value) || value.Length == 9 && value[8] == 'W' && CheckModulus23(value.Substring(0, 8)));
        }

        private static bool CheckModulus23(string value)
        {
            // The digits are reversed, so weights run from 2 on the seventh digit to 8 on the
            // first. For example, 1234567 sums to 112, and 112 % 23 = 20, which is T.
            List<int> digits = value.Substring(0, 7).ToCharArray().Reverse().Select(e => int.Parse(e.ToString())).ToList();
            if (value.Length == 9 && iePpsChars.Contains(value[8])) digits.Add(Array.IndexOf(iePpsChars, value[8]));
            // The weight relies on Sum visiting the digits in list order. An appended ninth letter
            // gets weight 9.
            var multiplier = 2;
            int remainder = digits.Sum(i => i * multiplier++) % 23;
            return value[7] == iePpsChars[remainder];
        }

        #endregion

        #region ACCOUNT NO.

        /// <summary>
        /// Exactly eight digits, with no spaces or separators.
        /// </summary>
        private static string bankAccountNumberPattern = "^([0-9]{8})$";
        private static Regex bankAccountNumberRegex = new Regex(bankAccountNumberPattern);

        public static bool IsValidBankAccountNumber(string value)
        {
            return bankAccountNumberRegex.IsMatch(value);
        }

        #endregion

        #region SORT CODE

        /// <summary>
        /// Exactly six digits, so hyphenated forms such as 12-34-56 fail.
        /// </summary>
        private static string bankSortCodePattern = "^([0-9]{6})$";
        private static Regex bankSortCodeRegex = new Regex(bankSortCodePattern);

        public static bool IsValidBankSortCode(string value)
        {
            return bankSortCodeRegex.IsMatch(value);
        }

        #endregion

    }
}
