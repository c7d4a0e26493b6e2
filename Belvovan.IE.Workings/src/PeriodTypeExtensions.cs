/*
 * Maps a period type to its count per year, its basis count and its display text. Each mapping
 * compares the value against the four defined types one by one.
 */
using System;

namespace Belvovan.IE.Workings
{
	public static class PeriodTypeExtensions
	{
		public static int GetNumberInYear(this PeriodType value)
		{
			if (value == PeriodType.Week)
			{
				return 52;
			}
			if (value == PeriodType.Fortnight)
			{
				return 26;
			}
			if (value == PeriodType.FourWeek)
			{
				return 13;
			}
			if (value == PeriodType.Month)
			{
				return 12;
			}

			// Any value outside the four defined types gives 0 here.
			return 0;
		}

		public static int GetBasisNumberInYear(this PeriodType value)
		{
			// Only monthly pay uses a basis of 12; week, fortnight and four-week all count on a
			// 52-week basis.
			if (value == PeriodType.Month)
			{
				return 12;
			}

			return 52;
		}
		
		public static string AsString(this PeriodType value, bool toLower = false)
		{
            var result = "";
            if (value == PeriodType.Week)
            {
                result = "Week";
            }
            else if (value == PeriodType.Fortnight)
            {
                result = "Fortnight";
            }
            else if (value == PeriodType.FourWeek)
            {
                result = "4-Week";
            }
            else
            {
                // Any value not matched above, including an undefined one, reads as Month.
                result = "Month";
            }

            if (toLower)
			{
				return result.ToLower();
			}
			else
			{
				return result;
			}
		}
	}
}
