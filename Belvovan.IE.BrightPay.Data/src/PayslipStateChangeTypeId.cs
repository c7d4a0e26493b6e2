/*
 * Long id constants for payslip state changes: open is 1, close 2.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class PayslipStateChangeTypeId
	{
		public const long Open = 1;
		public const long Close = 2;
	}
}
