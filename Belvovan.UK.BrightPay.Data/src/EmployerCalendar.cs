using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// One entry of the employer's calendar on a day: a note (Id is the note's), a birthday, an
    /// employee's leave (Subtitle holds the part of the day taken, null for a whole day) or the
    /// pay date of a period. The month view also makes one per kind carrying a count as its Title.
    /// </summary>
    public class EmployerEvent
    {
        public EmployerEvent(EmployerEventType type, string title, string subtitle = null, long? id = null)
        {
            Type = type;
            Title = title;
            Subtitle = subtitle;
            Id = id;
        }

        public EmployerEventType Type { get; }

        public string Title { get; }

        public string Subtitle { get; }

        public long? Id { get; }

        public string TypeDescription => Type.GetDescription();
    }

    /// <summary>
    /// A day of the employer's calendar with its events, as Employer.GetDay keeps it; Refresh reads
    /// the events again from the file.
    /// </summary>
    public class EmployerDay : INotifyPropertyChanged
    {
        public EmployerDay(DateTime date)
        {
            Date = date.Date;
            Events = new List<EmployerEvent>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public DateTime Date { get; }

        public List<EmployerEvent> Events { get; private set; }

        public void Refresh(Entities context)
        {
            DateTime date = Date;
            var events = new List<EmployerEvent>();

            events.AddRange(context.EmployerCalendarNotes.Where(e => e.Date == date).ToList().OrderBy(e => e.Id).Select(e => new EmployerEvent(EmployerEventType.Reminder, e.Content, null, e.Id)));

            events.AddRange(context.Employees.Where(e => e.DateOfBirth.HasValue).ToList()
                .Where(e => e.DateOfBirth.Value.Month == date.Month && e.DateOfBirth.Value.Day == date.Day && (!e.LeaveDate.HasValue || e.LeaveDate >= date))
                .OrderBy(e => e.FullName).Select(e => new EmployerEvent(EmployerEventType.Birthday, e.FullName)));

            foreach (Day day in context.Days.Include("Employee").Where(e => e.Date == date).ToList().OrderBy(e => e.Employee.FullName))
            {
                EmployerEventType? type = day.GetEmployerEventType();
                if (type.HasValue)
                {
                    events.Add(new EmployerEvent(type.Value, day.Employee.FullName, day.GetPartOfDay()));
                }
            }

            // A period's pay date: the payslips' pay date, or the period's end while none is set.
            events.AddRange(context.Payslips.Where(e => e.PayDate == date || (!e.PayDate.HasValue && e.Period.EndDate == date)).Select(e => e.Period).Distinct().ToList()
                .OrderBy(e => e.Type.Name).ThenBy(e => e.Number).Select(e => new EmployerEvent(EmployerEventType.Payroll, string.Format("{0} {1}", e.Type.Name, e.Number))));

            Events = events;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Events)));
        }

        public override string ToString()
        {
            return Date.ToString("d MMMM yyyy");
        }
    }

    /// <summary>
    /// The days of a calendar month; with isFromStartOfWeek and isToEndOfWeek the month is filled
    /// out to whole weeks, Monday to Sunday, with days of the months before and after.
    /// </summary>
    public class EmployerMonth
    {
        public EmployerMonth(Entities context, int year, int month, bool isFromStartOfWeek, bool isToEndOfWeek)
        {
            Date = DateTimeUtilities.Utc(year, month, 1);
            DateTime fromDate = Date;
            DateTime toDate = Date.AddMonths(1).AddDays(-1);
            if (isFromStartOfWeek)
            {
                fromDate = fromDate.AddDays(-(((int)fromDate.DayOfWeek + 6) % 7));
            }

            if (isToEndOfWeek)
            {
                toDate = toDate.AddDays((7 - (int)toDate.DayOfWeek) % 7);
            }

            Days = new List<EmployerDay>();
            for (DateTime date = fromDate; date <= toDate; date = date.AddDays(1))
            {
                Days.Add(context.Employer.GetDay(context, date));
            }
        }

        public DateTime Date { get; }

        public List<EmployerDay> Days { get; }
    }

    public partial class Employer
    {
        private readonly Dictionary<DateTime, EmployerDay> _calendarDays = new Dictionary<DateTime, EmployerDay>();

        /// <summary>
        /// The calendar day for the date, its events read once and kept until RefreshDays.
        /// </summary>
        public EmployerDay GetDay(Entities context, DateTime date)
        {
            if (!_calendarDays.TryGetValue(date.Date, out EmployerDay day))
            {
                day = new EmployerDay(date);
                day.Refresh(context);
                _calendarDays[day.Date] = day;
            }

            return day;
        }

        /// <summary>
        /// Reads the events of every calendar day kept again, after notes, leave or payslips changed.
        /// </summary>
        public void RefreshDays(Entities context)
        {
            foreach (EmployerDay day in _calendarDays.Values)
            {
                day.Refresh(context);
            }
        }
    }

    public partial class Day
    {
        /// <summary>
        /// The kind of employer calendar event the day's leave is, or null for a day without leave.
        /// </summary>
        public EmployerEventType? GetEmployerEventType()
        {
            return IsHolidayLeave ? EmployerEventType.AnnualLeave
                : IsUnpaidLeave ? EmployerEventType.UnpaidLeave
                : IsAbsent ? EmployerEventType.Absence
                : IsStrike ? EmployerEventType.OnStrike
                : IsSick ? EmployerEventType.SickLeave
                : IsParentingLeave ? EmployerEventType.ParentingLeave
                : (EmployerEventType?)null;
        }

        /// <summary>
        /// The part of the day the leave takes ("0.5 day"), or null for a whole day.
        /// </summary>
        public string GetPartOfDay()
        {
            return NumberOfDays > decimal.Zero && NumberOfDays < decimal.One ? NumberOfDays.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + " day" : null;
        }
    }

    public static class EmployerEventTypeExtensions
    {
        /// <summary>
        /// The description of the kind of event; a user-defined leave is described as the employer
        /// named it.
        /// </summary>
        public static string GetDescription(this EmployerEventType type, Entities context)
        {
            string userDefined = type >= EmployerEventType.UserDefinedLeave1 && type <= EmployerEventType.UserDefinedLeave9 ? (string)typeof(Employer).GetProperty(type + "Description").GetValue(context.Employer) : null;
            return userDefined ?? type.GetDescription();
        }
    }
}
