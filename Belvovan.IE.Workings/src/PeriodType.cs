/*
 * Pay period lengths with display descriptions; the numeric values run 1, 2, 3, 5.
 */
using System.ComponentModel;

namespace Belvovan.IE.Workings
{
	public enum PeriodType
	{
		[Description("Week")]
		Week = 1,

		[Description("Fortnight")]
		Fortnight = 2,

		[Description("4-Week")]
		FourWeek = 3,

		[Description("Month")]
		Month = 5
	}
}
