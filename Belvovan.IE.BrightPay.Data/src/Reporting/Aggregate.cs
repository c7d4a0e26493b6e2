/*
 * Enum of aggregate functions, mapped to names and SQL text by DataReports.
 */
namespace Belvovan.IE.BrightPay.Data.Reporting
{
	public enum Aggregate
	{
		Count,
		Sum,
		Average,
		Minimum,
		Maximum
	}
}
