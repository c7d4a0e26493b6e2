/*
 * Represents HMRC tax periods as date ranges that can be set only from within the class hierarchy.
 * Each subclass constructor fixes the period type, number, start and inclusive end date, and each
 * subclass supplies a display name.
 */
namespace Belvovan.UK.BrightPay.Data {
	using System;

	public abstract class HmrcPeriod {

		public long HmrcPeriodTypeId {
			get; protected set;
		}

		public int Number {
			get; protected set;
		}

		public DateTime StartDate {
			get; protected set;
		}

		public DateTime EndDate {
			get; protected set;
		}

		public abstract string Name {
			get;
		}
	}

	public class HmrcWeek : HmrcPeriod {

		public HmrcWeek(int number, DateTime startDate) {
			HmrcPeriodTypeId = Data.HmrcPeriodTypeId.Week;
			Number = number;
			StartDate = startDate;
			// The end date is inclusive: a week starting on day 0 ends on day 6.
			EndDate = StartDate.AddDays(7 - 1);
		}

		public override string Name {
			get {
				return "Tax week";
			}
		}
	}

	public class HmrcMonth : HmrcPeriod {

		public HmrcMonth(int number, DateTime startDate) {
			HmrcPeriodTypeId = Data.HmrcPeriodTypeId.Month;
			Number = number;
			StartDate = startDate;
			// Runs to the day before the same day next month, so a start on the 6th ends on the
			// 5th of the following month.
			EndDate = StartDate.AddMonths(1).AddDays(-1);
		}

		public override string Name {
			get {
				return "Tax month";
			}
		}
	}

	public class HmrcYear : HmrcPeriod {

		public HmrcYear(DateTime startDate) {
			HmrcPeriodTypeId = Data.HmrcPeriodTypeId.Year;
			// A year is always period number 1; the constructor takes no number.
			Number = 1;
			StartDate = startDate;
			EndDate = StartDate.AddYears(1).AddDays(-1);
		}

		public override string Name {
			get {
				return "Tax year";
			}
		}
	}
}
