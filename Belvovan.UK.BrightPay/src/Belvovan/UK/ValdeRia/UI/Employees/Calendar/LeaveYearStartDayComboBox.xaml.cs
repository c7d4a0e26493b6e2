/*
 * Fills the combo box with one entry per calendar day, pairing a day-and-month label with a number
 * that counts days from the payroll calendar's start date.
 */
namespace Belvovan.UK.ValdeRia.UI.Employees.Calendar
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Belvovan.Utilities;
    using Belvovan.UK.Workings;

    /// <summary>
    /// Interaction logic for LeaveYearStartDayComboBox.xaml
    /// </summary>
    public partial class LeaveYearStartDayComboBox : ComboBox
    {
        public CollectionViewSource DatesViewSource { get; set; }

        public LeaveYearStartDayComboBox()
        {
            List<KeyValuePair<int, string>> dates = new List<KeyValuePair<int, string>>();

            // Year 1 is not a leap year, so the loop gives exactly 365 days and no 29 February.
            DateTime start = DateTimeUtilities.Utc(1, 1, 1);
            DateTime end = start.AddYears(1);
            while (start < end)
            {
                long dayOfYear = start.DayOfYear;
                // Moving the payroll start date into year 1 gives its day of year s, and each date
                // maps to dayOfYear − s + 1. For example, if s were 97, day 97 maps to 1 and day
                // 96 maps to 0.
                int day = (int) (dayOfYear - Constants.StartOfPayrollCalendar.AddYears(1 - Constants.StartOfPayrollCalendar.Year).DayOfYear + 1);
                // Dates before the start wrap around, so 0 becomes 365. The keys then run from 1
                // to 365 with each value used once.
                if (day <= 0)
                {
                    day = 365 + day;
                }
                dates.Add(new KeyValuePair<int, string>(day, start.ToString("d MMMM")));

                start = start.AddDays(1);
            }

            this.DatesViewSource = new CollectionViewSource
            {
                Source = dates
            };

            this.InitializeComponent();
        }
    }
}
