using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.UI.Employees.Calendar
{
    /// <summary>
    /// The day styles of the employee calendar: a border style for each kind of leave (whole and
    /// part day) and a text style for working, non-working, public holiday and SSP days, with or
    /// without notes. The calendar converters pick from them.
    /// </summary>
    public partial class CalendarControl : System.Windows.Controls.UserControl
    {
        public CalendarControl()
        {
            InitializeComponent();
        }

        private Employee Employee => (Employee) DataContext;

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;
            Employee.MaterialiseAnnualLeaveDays();
            RefreshDays();
        }

        /// <summary>
        /// Lists the employee's days of leave and works out the annual leave entitlement to the end of
        /// the tax year again.
        /// </summary>
        private void RefreshDays()
        {
            DaysListBox.ItemsSource = Employee.Days.Where(e => e.LeaveType != null).OrderBy(e => e.Date).ToList();
            Leave_Updated(this, EventArgs.Empty);
        }

        private void Leave_Updated(object sender, EventArgs args)
        {
            AnnualLeaveEntitlementControl.Refresh(Constants.StartOfFollowingPayrollCalendar.AddDays(-1));
        }

        /// <summary>
        /// Books the dates selected as whole days of annual leave once the user confirms them (only
        /// the days the employee works, unless the user chooses otherwise).
        /// </summary>
        private void BookLeaveButton_Click(object sender, RoutedEventArgs args)
        {
            List<DateTime> dates = Calendar.SelectedDates.OrderBy(e => e).ToList();
            if (dates.Count == 0)
                return;

            var dialog = new ConfirmLeaveDialog(Employee, dates, false) { Owner = Window.GetWindow(this) };
            if (dialog.ShowDialog() != true)
                return;

            foreach (DateTime date in dates.Where(e => !dialog.IsWorkingDaysOnly || Employee.HasWorkingDays(new List<DateTime> { e })))
            {
                var day = (Day) ((Belvovan.BrightPay.Cloud.Data.IEmployee) Employee).GetDay(date);
                day.IsHolidayLeave = true;
                day.NumberOfDays = decimal.One;
            }

            RefreshDays();
        }

        public Style DayBorderStyle => (Style) Resources["DayBorderStyle"];
        public Style DayAnnualLeaveBorderStyle => (Style) Resources["DayAnnualLeaveBorderStyle"];
        public Style DayUnpaidLeaveBorderStyle => (Style) Resources["DayUnpaidLeaveBorderStyle"];
        public Style DayAbsenceBorderStyle => (Style) Resources["DayAbsenceBorderStyle"];
        public Style DayStrikeBorderStyle => (Style) Resources["DayStrikeBorderStyle"];
        public Style DayUserDefinedLeave1BorderStyle => (Style) Resources["DayUserDefinedLeave1BorderStyle"];
        public Style DayUserDefinedLeave2BorderStyle => (Style) Resources["DayUserDefinedLeave2BorderStyle"];
        public Style DayUserDefinedLeave3BorderStyle => (Style) Resources["DayUserDefinedLeave3BorderStyle"];
        public Style DayUserDefinedLeave4BorderStyle => (Style) Resources["DayUserDefinedLeave4BorderStyle"];
        public Style DayUserDefinedLeave5BorderStyle => (Style) Resources["DayUserDefinedLeave5BorderStyle"];
        public Style DayUserDefinedLeave6BorderStyle => (Style) Resources["DayUserDefinedLeave6BorderStyle"];
        public Style DayUserDefinedLeave7BorderStyle => (Style) Resources["DayUserDefinedLeave7BorderStyle"];
        public Style DayUserDefinedLeave8BorderStyle => (Style) Resources["DayUserDefinedLeave8BorderStyle"];
        public Style DayUserDefinedLeave9BorderStyle => (Style) Resources["DayUserDefinedLeave9BorderStyle"];
        public Style PartDayAnnualLeaveBorderStyle => (Style) Resources["PartDayAnnualLeaveBorderStyle"];
        public Style PartDayUnpaidLeaveBorderStyle => (Style) Resources["PartDayUnpaidLeaveBorderStyle"];
        public Style PartDayAbsenceBorderStyle => (Style) Resources["PartDayAbsenceBorderStyle"];
        public Style PartDayStrikeBorderStyle => (Style) Resources["PartDayStrikeBorderStyle"];
        public Style PartDayUserDefinedLeave1BorderStyle => (Style) Resources["PartDayUserDefinedLeave1BorderStyle"];
        public Style PartDayUserDefinedLeave2BorderStyle => (Style) Resources["PartDayUserDefinedLeave2BorderStyle"];
        public Style PartDayUserDefinedLeave3BorderStyle => (Style) Resources["PartDayUserDefinedLeave3BorderStyle"];
        public Style PartDayUserDefinedLeave4BorderStyle => (Style) Resources["PartDayUserDefinedLeave4BorderStyle"];
        public Style PartDayUserDefinedLeave5BorderStyle => (Style) Resources["PartDayUserDefinedLeave5BorderStyle"];
        public Style PartDayUserDefinedLeave6BorderStyle => (Style) Resources["PartDayUserDefinedLeave6BorderStyle"];
        public Style PartDayUserDefinedLeave7BorderStyle => (Style) Resources["PartDayUserDefinedLeave7BorderStyle"];
        public Style PartDayUserDefinedLeave8BorderStyle => (Style) Resources["PartDayUserDefinedLeave8BorderStyle"];
        public Style PartDayUserDefinedLeave9BorderStyle => (Style) Resources["PartDayUserDefinedLeave9BorderStyle"];
        public Style DayParentalLeaveBorderStyle => (Style) Resources["DayParentalLeaveBorderStyle"];
        public Style DaySmpKeepInTouchDayBorderStyle => (Style) Resources["DaySmpKeepInTouchDayBorderStyle"];
        public Style WorkingDayTextBlockStyle => (Style) Resources["WorkingDayTextBlockStyle"];
        public Style WorkingDayWithNotesTextBlockStyle => (Style) Resources["WorkingDayWithNotesTextBlockStyle"];
        public Style NonWorkingDayTextBlockStyle => (Style) Resources["NonWorkingDayTextBlockStyle"];
        public Style NonWorkingDayWithNotesTextBlockStyle => (Style) Resources["NonWorkingDayWithNotesTextBlockStyle"];
        public Style PublicHolidayWorkingDayTextBlockStyle => (Style) Resources["PublicHolidayWorkingDayTextBlockStyle"];
        public Style PublicHolidayWorkingDayWithNotesTextBlockStyle => (Style) Resources["PublicHolidayWorkingDayWithNotesTextBlockStyle"];
        public Style PublicHolidayNonWorkingDayTextBlockStyle => (Style) Resources["PublicHolidayNonWorkingDayTextBlockStyle"];
        public Style PublicHolidayNonWorkingDayWithNotesTextBlockStyle => (Style) Resources["PublicHolidayNonWorkingDayWithNotesTextBlockStyle"];
        public Style SspWorkingDayTextBlockStyle => (Style) Resources["SspWorkingDayTextBlockStyle"];
        public Style SspWorkingDayWithNotesTextBlockStyle => (Style) Resources["SspWorkingDayWithNotesTextBlockStyle"];
        public Style PublicHolidaySspWorkingDayTextBlockStyle => (Style) Resources["PublicHolidaySspWorkingDayTextBlockStyle"];
    }
}
