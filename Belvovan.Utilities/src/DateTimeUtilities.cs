using System;
using System.Globalization;

namespace Belvovan.Utilities
{
	/// <summary>
	/// Dates held as UTC throughout, so values read back from storage compare equal.
	/// </summary>
	public static class DateTimeUtilities
	{
		public static readonly DateTime UtcMinValue = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);

		public static readonly DateTime UtcMaxValue = DateTime.SpecifyKind(DateTime.MaxValue, DateTimeKind.Utc);

		public static DateTime UtcToday
		{
			get { return DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Utc); }
		}

		public static DateTime Utc(long ticks)
		{
			return new DateTime(ticks, DateTimeKind.Utc);
		}

		/// <summary>1 January of the year.</summary>
		public static DateTime Utc(int year)
		{
			return new DateTime(year, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		}

		public static DateTime Utc(this int year, int month, int day)
		{
			return new DateTime(year, month, day, 0, 0, 0, DateTimeKind.Utc);
		}

		public static DateTime Utc(int year, int month, int day, int hour, int minute, int second)
		{
			return new DateTime(year, month, day, hour, minute, second, DateTimeKind.Utc);
		}

		public static DateTime UtcParseExact(string s, string format)
		{
			return DateTime.SpecifyKind(DateTime.ParseExact(s, format, CultureInfo.InvariantCulture), DateTimeKind.Utc);
		}

		public static DateTime Min(DateTime a, DateTime b)
		{
			return a <= b ? a : b;
		}

		public static DateTime Max(DateTime a, DateTime b)
		{
			return a >= b ? a : b;
		}

		/// <summary>Both ends are included.</summary>
		public static bool IsInRange(this DateTime date, DateTime start, DateTime end)
		{
			return date >= start && date <= end;
		}

		/// <summary>Monday is 0 and Sunday 6.</summary>
		public static int GetDayIndexOfWeek(this DateTime date)
		{
			return ((int) date.DayOfWeek + 6) % 7;
		}
	}
}
