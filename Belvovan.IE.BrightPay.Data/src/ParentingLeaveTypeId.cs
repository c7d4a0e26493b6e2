/*
 * Long id constants for parenting leave types: maternity or adoption.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class ParentingLeaveTypeId
	{
		public const long Maternity = 1;
		public const long Adoption = 2;
	}
}
