/*
 * The three ways a payslip close can run: Normal, ResetSchedule or FastForward.
 */
namespace Belvovan.UK.BrightPay.Data
{
	public enum ClosePayslipsAction
	{
		Normal,
		ResetSchedule,
		FastForward
	}
}
