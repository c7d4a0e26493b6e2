/*
 * Gives a three-way choice, stored as 0 to 2, for replacing details.
 */
namespace Belvovan.UK.BrightPay.Data
{
	public enum OpenPayslipEmployeeDetailsOptions
	{
		ReplaceAlways = 0,
		ReplaceIfNotScheduled = 1,
		DoNotReplace = 2
	}
}
