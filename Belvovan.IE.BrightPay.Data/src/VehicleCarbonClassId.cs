/*
 * Long id constants for vehicle carbon classes A to G, numbered 1 to 7.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class VehicleCarbonClassId
	{
		public const long A = 1;
		public const long B = 2;
		public const long C = 3;
		public const long D = 4;
		public const long E = 5;
		public const long F = 6;
		public const long G = 7;
	}
}
