/*
 * Long id constants, numbered 1 to 3, for CSO roles.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class CsoRoleId
	{
		public const long ManagerOrProfessional = 1;
		public const long ClericalOrSalesOrService = 2;
		public const long Other = 3;
	}
}
