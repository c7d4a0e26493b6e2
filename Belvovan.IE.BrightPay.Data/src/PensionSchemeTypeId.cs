/*
 * Long id constants, numbered 1 to 3, for pension scheme types.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class PensionSchemeTypeId
	{
		public const long Rbs = 1;
		public const long Prsa = 2;
		public const long Rac = 3;
	}
}
