/*
 * Builds an Irish IBAN from a BIC, sort code and account number, returning null on empty input or
 * wrong lengths once non-digits are stripped.
 */
using System.Numerics;
using Belvovan.Utilities;

namespace Belvovan.IE.Workings
{
	public static class Utilities
    {
        public static string GetIban(string bic, string nsc, string ban)
		{
			if (string.IsNullOrEmpty(bic) || string.IsNullOrEmpty(nsc) || string.IsNullOrEmpty(ban))
			{
				return null;
			}
			bic = bic.ToUpper();
			nsc = StringUtilities.RemoveMatchingPattern(nsc, "[^0-9]");
			ban = StringUtilities.RemoveMatchingPattern(ban, "[^0-9]");
			if (bic.Length < 4 || nsc.Length != 6 || ban.Length != 8)
			{
				return null;
			}
			var checkDigits = 98 - BigInteger.Parse(string.Concat(bic[0] - 55, bic[1] - 55, bic[2] - 55, bic[3] - 55, nsc, ban, 18, 14, "00")) % 97;
			return "IE" + checkDigits.ToString().PadLeft(2, '0') + bic.Substring(0, 4) + nsc + ban;
		}
    }
}
