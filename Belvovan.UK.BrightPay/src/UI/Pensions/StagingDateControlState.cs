/*
 * Lists the states a staging date control can be in.
 */
namespace Belvovan.UK.BrightPay.UI.Pensions
{
	public enum StagingDateControlState
	{
		Idle,
		ManualEntry,
		Exempt,
		Populated
	}
}
