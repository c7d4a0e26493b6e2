using System;
using System.Linq;
using Belvovan.IE.Workings;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Employee
    {
        /// <summary>
        /// The primary email address, or the first one when none is primary; null when there is none.
        /// </summary>
        public EmailAddress PrimaryEmailAddress => EmailAddresses.OrderByDescending(e => e.IsPrimary).FirstOrDefault();

        /// <summary>
        /// The payslip still open for editing, if any.
        /// </summary>
        public Payslip GetOpenPayslip()
        {
            return Payslips.FirstOrDefault(e => e.IsOpen);
        }

        /// <summary>
        /// The closed payslip of the latest period, leaving out payslips scheduled for later periods.
        /// </summary>
        public Payslip GetMostRecentlyClosedPayslip()
        {
            return Payslips.Where(e => !e.IsOpen && !e.IsScheduled).OrderBy(e => e.Period.EndDate).LastOrDefault();
        }

        public Payslip GetMostRecentlyClosedLeaverPayslip()
        {
            return Payslips.Where(e => !e.IsOpen && !e.IsScheduled && e.IsLeaver).OrderBy(e => e.Period.EndDate).LastOrDefault();
        }

        /// <summary>
        /// The number of the period of the employee's first payslip in the year (1 when there is none).
        /// </summary>
        public int GetStartPeriodNumber()
        {
            return Payslips.Select(e => e.Period).OrderBy(e => e.EndDate).FirstOrDefault()?.Number ?? 1;
        }

        /// <summary>
        /// The employee's calendar day for the date, added to Days when it is not there yet.
        /// </summary>
        public Day CreateDay(DateTime date)
        {
            var day = Days.FirstOrDefault(e => e.Date == date.Date);
            if (day == null)
            {
                day = new Day { Date = date.Date };
                Days.Add(day);
            }

            return day;
        }

        /// <summary>
        /// The start of the leave year that begins in the given calendar year (the payroll year when
        /// none is given): LeaveYearStartDay counts the days of the year from 1 January as day 1.
        /// </summary>
        public DateTime GetLeaveYearStartDate(int? year = null)
        {
            return DateTimeUtilities.Utc(year ?? Constants.StartOfPayrollCalendar.Year, 1, 1).AddDays(Math.Max(1, LeaveYearStartDay) - 1);
        }

        /// <summary>
        /// Whether the employee works on the date: a calendar day marked as a working day, or a day of
        /// the week the employee typically works. Unless leave is ignored, a day with leave recorded is
        /// not worked, annual leave aside when isAnnualLeaveWorked.
        /// </summary>
        public bool IsWorkingDay(DateTime date, bool isLeaveIgnored = false, bool isAnnualLeaveWorked = false)
        {
            return IsWorkingDay(date, isAnnualLeaveWorked ? (Func<LeaveType?, bool>)(e => e == LeaveType.AnnualLeave) : null, isLeaveIgnored);
        }

        /// <summary>
        /// Counts the days from fromDate to toDate the employee works (as IsWorkingDay). Unless leave is
        /// ignored, a day with leave recorded counts only when isLeaveCounted accepts its leave type, and
        /// a sick day never counts.
        /// </summary>
        public int CountWorkingDaysInRange(DateTime fromDate, DateTime toDate, Func<LeaveType?, bool> isLeaveCounted = null, bool isLeaveIgnored = false)
        {
            var count = 0;
            for (var date = fromDate.Date; date <= toDate.Date; date = date.AddDays(1))
            {
                if (IsWorkingDay(date, isLeaveCounted, isLeaveIgnored))
                {
                    count++;
                }
            }

            return count;
        }

        private bool IsWorkingDay(DateTime date, Func<LeaveType?, bool> isLeaveCounted, bool isLeaveIgnored)
        {
            var day = Days.FirstOrDefault(e => e.Date == date.Date);
            var isTypicallyWorked = (day != null && day.IsWorkingDay) || IsTypicallyWorked(date.DayOfWeek);

            if (!isTypicallyWorked || isLeaveIgnored || day == null)
            {
                return isTypicallyWorked;
            }

            if (day.IsSick)
            {
                return false;
            }

            return !day.LeaveType.HasValue || (isLeaveCounted != null && isLeaveCounted(day.LeaveType));
        }

        private bool IsTypicallyWorked(DayOfWeek dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Monday: return IsMondayWorked;
                case DayOfWeek.Tuesday: return IsTuesdayWorked;
                case DayOfWeek.Wednesday: return IsWednesdayWorked;
                case DayOfWeek.Thursday: return IsThursdayWorked;
                case DayOfWeek.Friday: return IsFridayWorked;
                case DayOfWeek.Saturday: return IsSaturdayWorked;
                default: return IsSundayWorked;
            }
        }

        /// <summary>
        /// The LeaveYearStartDay that makes a leave year start on the date.
        /// </summary>
        public static int GetLeaveYearStartDay(DateTime leaveYearStartDate)
        {
            return leaveYearStartDate.DayOfYear;
        }
    }
}
