/*
 * The formats a step's result value can be shown in.
 */
namespace Belvovan.IE.Workings
{
	public enum StepByStepInstructionValueFormat
	{
		String,
		N,
		N02,
		Monetary,
		Percentage,
		Date,
		DDMMYYYY,
		Hours,
		NumberNoDecimalPlaces,
		PercentTwoPlaces
    }
}
