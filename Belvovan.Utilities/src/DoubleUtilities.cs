/*
 * Named double constants for zero, one, two and one hundred.
 */
namespace Belvovan.Utilities
{
	public static class DoubleUtilities
	{
		public const double Zero = 0;

		public const double One = 1;

		public const double Two = 2;

		public const double OneHundred = 100;
	}
}
