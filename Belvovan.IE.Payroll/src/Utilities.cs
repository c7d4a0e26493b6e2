using System.Numerics;
using Belvovan.Utilities;

namespace Belvovan.IE.Payroll
{
	public static class Utilities
	{
		/// <summary>
		/// Some transactions on ROS have a bank account number which needs to be converted to IBAN format. This function
		/// supports this conversion.
		/// </summary>
		public static string GetIban(string bic, string nsc, string ban)
		{
			if (string.IsNullOrEmpty(bic) || string.IsNullOrEmpty(nsc) || string.IsNullOrEmpty(ban))
			{
				return null;
			}
			// Upper case is needed because the check digits map each letter to its code minus 55,
			// so 'A' to 'Z' become 10 to 35.
			bic = bic.ToUpper();
			nsc = nsc.RemoveMatchingPattern("[^0-9]");
			ban = ban.RemoveMatchingPattern("[^0-9]");
			// Only the first four characters of the bank code are used, so longer codes are
			// truncated.
			if (bic.Length < 4 || nsc.Length != 6 || ban.Length != 8)
			{
				return null;
			}
			// calculate check digits
			var checkDigits = 98 - BigInteger.Parse(string.Concat(bic[0] - 55, bic[1] - 55, bic[2] - 55, bic[3] - 55, nsc, ban, 'I' - 55, 'E' - 55, "00")) % 97;
			// The check is 98 minus the remainder mod 97, which gives 2 to 98, padded to two
			// digits.
			return "IE" + checkDigits.ToString().PadLeft(2, '0') + bic.Substring(0, 4) + nsc + ban;
		}
	}
}
