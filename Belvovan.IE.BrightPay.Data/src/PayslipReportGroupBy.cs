/*
 * Enum of payslip report groupings; Department is its only member, value 0.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public enum PayslipReportGroupBy
	{
		Department
	}
}
