/*
 * Long id constants for gender: male is 1, female 2.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class GenderId
	{
		public const long Male = 1;
		public const long Female = 2;
	}
}
