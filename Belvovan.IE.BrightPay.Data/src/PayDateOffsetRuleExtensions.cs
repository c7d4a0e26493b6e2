using System;

namespace Belvovan.IE.BrightPay.Data
{
    public static class PayDateOffsetRuleExtensions
    {
        /// <summary>
        /// The pay date a rule gives for a period end date, following the numbering of
        /// PayDateOffsetRule: 1-7 plain offsets (number = days or week days), one block of ten per
        /// week day from Monday (10) to Sunday (70) (+0 on or before, +1 on or after, +2 number
        /// before, +3 number after), 100 + n day n of the month, 140-142 the antepenultimate to last
        /// day, and 200 + n the same in the following month.
        /// </summary>
        public static DateTime GetPayDate(this PayDateOffsetRule rule, DateTime periodEndDate, int number)
        {
            var value = (int)rule;
            var date = periodEndDate.Date;

            switch (value)
            {
                case 1:
                    return date;
                case 2:
                    return date.AddDays(-number);
                case 3:
                    return date.AddDays(number);
                case 4:
                    while (IsWeekend(date)) date = date.AddDays(-1);
                    return date;
                case 5:
                    while (IsWeekend(date)) date = date.AddDays(1);
                    return date;
                case 6:
                case 7:
                    var step = value == 6 ? -1 : 1;
                    for (var i = 0; i < number; )
                    {
                        date = date.AddDays(step);
                        if (!IsWeekend(date)) i++;
                    }
                    return date;
            }

            if (value >= 10 && value < 80)
            {
                // Monday is block 1, Sunday block 7.
                var dayOfWeek = (DayOfWeek)((value / 10) % 7);
                switch (value % 10)
                {
                    case 0:
                        while (date.DayOfWeek != dayOfWeek) date = date.AddDays(-1);
                        return date;
                    case 1:
                        while (date.DayOfWeek != dayOfWeek) date = date.AddDays(1);
                        return date;
                    default:
                        var direction = value % 10 == 2 ? -1 : 1;
                        for (var i = 0; i < Math.Max(1, number); )
                        {
                            date = date.AddDays(direction);
                            if (date.DayOfWeek == dayOfWeek) i++;
                        }
                        return date;
                }
            }

            var month = new DateTime(date.Year, date.Month, 1).AddMonths(value >= 200 ? 1 : 0);
            var dayInBlock = value % 100;
            if (dayInBlock >= 40)
            {
                return month.AddMonths(1).AddDays(-1 - (42 - dayInBlock));
            }

            return month.AddDays(dayInBlock - 1);
        }

        private static bool IsWeekend(DateTime date)
        {
            return date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday;
        }
    }
}
