using System;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// A run of calendar days of one type (leave, sickness, review) between two dates, with the days and
    /// hours it covers, as Employee.GetCalendarEvents returns it.
    /// </summary>
    public class CalendarEvent
    {
        public CalendarEventType Type { get; private set; }
        public DateTime FromDate { get; private set; }
        public DateTime ToDate { get; private set; }
        public decimal TotalDays { get; private set; }
        public decimal TotalHours { get; private set; }

        public CalendarEvent(CalendarEventType type, DateTime fromDate, DateTime toDate, decimal totalDays, decimal totalHours)
        {
            Type = type;
            FromDate = fromDate;
            ToDate = toDate;
            TotalDays = totalDays;
            TotalHours = totalHours;
        }

        /// <summary>
        /// A single-day event such as a review.
        /// </summary>
        public CalendarEvent(CalendarEventType type, DateTime date)
            : this(type, date, date, decimal.One, decimal.Zero)
        {
        }

        public string TypeDescription => Type.GetDescription();

        /// <summary>
        /// "3 Mar 2026" for one day, else "3 Mar 2026 to 7 Mar 2026".
        /// </summary>
        public string DateDescription => FromDate == ToDate
            ? FromDate.ToString("d MMM yyyy")
            : FromDate.ToString("d MMM yyyy") + " to " + ToDate.ToString("d MMM yyyy");
    }
}
