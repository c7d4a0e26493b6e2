using System;
using System.Collections.Generic;
using System.Linq;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Day
    {
        /// <summary>
        /// The kind of leave recorded on the day, or null when none is.
        /// </summary>
        public LeaveType? LeaveType
        {
            get
            {
                if (IsHolidayLeave) return Data.LeaveType.AnnualLeave;
                if (IsUnpaidLeave) return Data.LeaveType.UnpaidLeave;
                if (IsAbsent) return Data.LeaveType.Absence;
                if (IsStrike) return Data.LeaveType.OnStrike;
                if (IsParentingLeave) return Data.LeaveType.Parenting;
                if (IsUserDefinedLeave1) return Data.LeaveType.UserDefinedLeave1;
                if (IsUserDefinedLeave2) return Data.LeaveType.UserDefinedLeave2;
                if (IsUserDefinedLeave3) return Data.LeaveType.UserDefinedLeave3;
                if (IsUserDefinedLeave4) return Data.LeaveType.UserDefinedLeave4;
                if (IsUserDefinedLeave5) return Data.LeaveType.UserDefinedLeave5;
                if (IsUserDefinedLeave6) return Data.LeaveType.UserDefinedLeave6;
                if (IsUserDefinedLeave7) return Data.LeaveType.UserDefinedLeave7;
                if (IsUserDefinedLeave8) return Data.LeaveType.UserDefinedLeave8;
                if (IsUserDefinedLeave9) return Data.LeaveType.UserDefinedLeave9;
                return null;
            }
        }

        /// <summary>
        /// True when leave entered in days (annual, unpaid, absence, strike or user-defined) is
        /// recorded, so NumberOfDays applies; sickness and parenting leave are counted apart.
        /// </summary>
        public bool IsNumberOfDaysApplicable => LeaveType.HasValue && LeaveType != Data.LeaveType.Parenting;

        /// <summary>
        /// Annual leave can also be entered in hours.
        /// </summary>
        public bool IsNumberOfHoursApplicable => IsHolidayLeave;

        /// <summary>
        /// The unbroken run of the employee's days, one calendar day apart, through this day that all
        /// match the predicate, in date order.
        /// </summary>
        public List<Day> FindRange(Func<Day, bool> predicate)
        {
            var days = Employee.Days.Where(predicate).ToDictionary(e => e.Date);
            var result = new List<Day>();

            if (!days.ContainsKey(Date))
            {
                return result;
            }

            var date = Date;
            while (days.ContainsKey(date.AddDays(-1)))
            {
                date = date.AddDays(-1);
            }

            for (; days.ContainsKey(date); date = date.AddDays(1))
            {
                result.Add(days[date]);
            }

            return result;
        }
    }

    public static class CalendarEventTypeExtensions
    {
        /// <summary>
        /// Whether the day belongs to an event of the type. Parenting days are told apart by the leave
        /// of the employee that covers them.
        /// </summary>
        public static bool IsDay(this CalendarEventType type, Day day)
        {
            switch (type)
            {
                case CalendarEventType.AnnualLeave: return day.IsHolidayLeave;
                case CalendarEventType.UnpaidLeave: return day.IsUnpaidLeave;
                case CalendarEventType.Absence: return day.IsAbsent;
                case CalendarEventType.Strike: return day.IsStrike;
                case CalendarEventType.SickLeave: return day.IsSick;
                case CalendarEventType.MaternityLeave: return day.IsParentingLeave && day.Employee.MaternityLeaves.Any(e => e.StartDate <= day.Date && e.EndDate >= day.Date);
                case CalendarEventType.PaternityLeave: return day.IsParentingLeave && day.Employee.PaternityLeaves.Any(e => e.StartDate <= day.Date && e.EndDate >= day.Date);
                case CalendarEventType.AdoptionLeave: return day.IsParentingLeave && day.Employee.AdoptionLeaves.Any(e => e.StartDate <= day.Date && e.EndDate >= day.Date);
                case CalendarEventType.ParentsLeave: return day.IsParentingLeave && day.Employee.ParentsLeaves.Any(e => e.StartDate <= day.Date && e.EndDate >= day.Date);
                case CalendarEventType.UserDefinedLeave1: return day.IsUserDefinedLeave1;
                case CalendarEventType.UserDefinedLeave2: return day.IsUserDefinedLeave2;
                case CalendarEventType.UserDefinedLeave3: return day.IsUserDefinedLeave3;
                case CalendarEventType.UserDefinedLeave4: return day.IsUserDefinedLeave4;
                case CalendarEventType.UserDefinedLeave5: return day.IsUserDefinedLeave5;
                case CalendarEventType.UserDefinedLeave6: return day.IsUserDefinedLeave6;
                case CalendarEventType.UserDefinedLeave7: return day.IsUserDefinedLeave7;
                case CalendarEventType.UserDefinedLeave8: return day.IsUserDefinedLeave8;
                case CalendarEventType.UserDefinedLeave9: return day.IsUserDefinedLeave9;
                default: return false;
            }
        }
    }
}
