/*
 * The kinds of rate, type or scheme that can form dynamic report columns.
 */
namespace Belvovan.UK.BrightPay.Data
{
	public enum DynamicReportColumnType
	{
		HourlyRate,
		DailyRate,
		PieceRate,
		AdditionType,
		DeductionType,
		PensionScheme,
		AeQualifyingScheme,
		SavingsScheme
	}
}
