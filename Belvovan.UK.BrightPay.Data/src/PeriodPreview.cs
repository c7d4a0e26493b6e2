/*
 * Holds one pay period's number and dates. IsWarning is true only when a pay date is set and falls
 * outside the current payroll calendar year.
 */
using System;
using static Belvovan.UK.Workings.Constants;

namespace Belvovan.UK.BrightPay.Data
{
	public class PeriodPreview
	{
		public int Number { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
		public DateTime? PayDate { get; set; }
		public Boolean IsWarning
		{
			get
			{
				return PayDate != null && PayDate < Constants.StartOfPayrollCalendar || PayDate >= Constants.StartOfFollowingPayrollCalendar;
			}
		}
		public bool IsBeforeMidYearStart { get; set; }
	}
}
