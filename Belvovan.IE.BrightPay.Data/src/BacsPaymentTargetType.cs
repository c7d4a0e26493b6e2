/*
 * Enum of BACS payment targets, employee or pension; Employee is the default value 0.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public enum BacsPaymentTargetType
	{
		Employee,
		Pension
	}
}
