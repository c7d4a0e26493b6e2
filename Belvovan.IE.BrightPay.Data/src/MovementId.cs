/*
 * Long id constants for a movement: no change, up or down.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class MovementId
	{
		public const long NoChange = 1;
		public const long Up = 2;
		public const long Down = 3;
	}
}
