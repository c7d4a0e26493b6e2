using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The employee's annual leave: the settings of the leave year (year 1; when leave years do not
    /// start with the payroll year, year 2 is the one starting within it), the entitlement to a date,
    /// and the days the employee works.
    /// </summary>
    public partial class Employee
    {
        private AnnualLeaveSettings _annualLeaveSettings;
        private AnnualLeaveSettings _annualLeaveSettingsYear2;

        /// <summary>
        /// The settings of the first leave year (the year 1 properties).
        /// </summary>
        public AnnualLeaveSettings AnnualLeaveSettings => _annualLeaveSettings ?? (_annualLeaveSettings = new AnnualLeaveSettings(this));

        /// <summary>
        /// The settings of the leave year holding the date.
        /// </summary>
        public AnnualLeaveSettings GetAnnualLeaveSettings(DateTime date)
        {
            AnnualLeaveSettings.UpdateLeaveYearStartDate();
            if (LeaveYearStartDay > 1)
            {
                AnnualLeaveSettings year2 = _annualLeaveSettingsYear2 ?? (_annualLeaveSettingsYear2 = new AnnualLeaveSettings(this, true));
                year2.UpdateLeaveYearStartDate();
                if (date >= year2.LeaveYearStartDate)
                {
                    return year2;
                }
            }

            return AnnualLeaveSettings;
        }

        public AnnualLeaveEntitlement GetAnnualLeaveEntitlement(DateTime toDate, bool disableDays = false, bool disableInstructions = false)
        {
            return GetAnnualLeaveSettings(toDate).GetAnnualLeaveEntitlement(toDate, disableDays, disableInstructions);
        }

        /// <summary>
        /// Reads the employee's days from the file into the context, beside those added and not yet saved.
        /// </summary>
        public void MaterialiseAnnualLeaveDays()
        {
            if (EntityState != EntityState.Added && EntityState != EntityState.Detached && !Days.IsLoaded)
            {
                Days.Load();
            }
        }

        /// <summary>
        /// The employee's days in the context (read or added, not deleted) that match.
        /// </summary>
        public IEnumerable<Day> GetDaysFromContext(Func<Day, bool> predicate)
        {
            return Days.Where(predicate);
        }

        /// <summary>
        /// Whether any of the dates is a day the employee works, leave aside.
        /// </summary>
        public bool HasWorkingDays(List<DateTime> dates)
        {
            return dates.Any(e => IsWorkingDay(e, null, true));
        }

        /// <summary>
        /// Counts the days from fromDate to toDate the employee works: a day marked as a working day, or
        /// a day of the week the employee works. Unless leave is ignored, a day with leave counts only
        /// when isLeaveCounted accepts its kind, and a sick day never counts.
        /// </summary>
        public int CountWorkingDaysInRange(DateTime fromDate, DateTime toDate, Func<LeaveType?, bool> isLeaveCounted = null, bool isLeaveIgnored = false)
        {
            int count = 0;
            for (DateTime date = fromDate.Date; date <= toDate.Date; date = date.AddDays(1))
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
            Day day = Days.FirstOrDefault(e => e.Date == date.Date);
            bool isTypicallyWorked = (day != null && day.IsWorkingDay) || IsTypicallyWorked(date.DayOfWeek);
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
    }

    public partial class Day
    {
        /// <summary>
        /// The kind of leave taken on the day, or null.
        /// </summary>
        public LeaveType? LeaveType => IsHolidayLeave ? Data.LeaveType.AnnualLeave : IsUnpaidLeave ? Data.LeaveType.UnpaidLeave : IsAbsent ? Data.LeaveType.Absence : IsStrike ? Data.LeaveType.OnStrike : IsParentingLeave ? Data.LeaveType.Parenting : (LeaveType?)null;
    }

    public partial class PastPayslip
    {
        /// <summary>
        /// The hours worked on a payslip of last year's file (its hourly payments), which accrue annual leave.
        /// </summary>
        public decimal NumberOfAccrueAnnualLeaveHoursWorked => NumberOfHoursWorked;

        public decimal NumberOfAccrueAnnualLeaveOvertimeHoursWorked => NumberOfOvertimeHoursWorked;
    }
}
