/*
 * Long id constants, numbered 1 to 4, for CSO job types.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class CsoJobTypeId
	{
		public const long FullTime = 1;
		public const long PartTime = 2;
		public const long TraineeOrApprentice = 3;
		public const long Other = 4;
	}
}
