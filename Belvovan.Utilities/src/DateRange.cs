using System;

namespace Belvovan.Utilities
{
	/// <summary>
	/// A run of dates, both ends included, with a count of what it holds (such as days or hours
	/// of leave).
	/// </summary>
	public class DateRange
	{
		public DateTime StartDate { get; set; }

		public DateTime EndDate { get; set; }

		public decimal Count { get; set; }

		public DateRange(DateTime startDate, DateTime endDate, decimal count)
		{
			StartDate = startDate;
			EndDate = endDate;
			Count = count;
		}
	}
}
