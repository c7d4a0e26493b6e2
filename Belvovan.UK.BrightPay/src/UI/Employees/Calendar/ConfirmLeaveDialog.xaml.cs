/*
 * Shows a confirmation window for booking leave against one employee and reports the user's choice
 * through DialogResult: true from Continue, false from Cancel. The constructor copies the
 * employee's name and a working-day check over the chosen dates into dependency properties, which
 * the window's XAML can bind to. A small value converter in the same file moves a date back by one
 * year for display.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Belvovan.UK.BrightPay.Data;
using Button = System.Windows.Controls.Button;

namespace Belvovan.UK.BrightPay.UI.Employees.Calendar
{
    /// <summary>
    /// Interaction logic for the ConfirmLeaveDialog
    /// </summary>
    public partial class ConfirmLeaveDialog
    {
        public string EmployeeName
        {
            get => (string) GetValue(EmployeeNameProperty);
            set => SetValue(EmployeeNameProperty, value);
        }
        public bool SelectedRangeHasWorkingDays
        {
            get => (bool) GetValue(SelectedRangeHasWorkingDaysProperty);
            set => SetValue(SelectedRangeHasWorkingDaysProperty, value);
        }
        public bool IsBatch
        {
            get => (bool) GetValue(IsBatchProperty);
            set => SetValue(IsBatchProperty, value);
        }
        public bool IsWorkingDaysOnly
        {
            get => (bool) GetValue(IsWorkingDaysOnlyProperty);
            set => SetValue(IsWorkingDaysOnlyProperty, value);
        }
        public bool IsApplyToAll
        {
            get => (bool) GetValue(IsApplyToAllProperty);
            set => SetValue(IsApplyToAllProperty, value);
        }
        public static readonly DependencyProperty EmployeeNameProperty = DependencyProperty.Register("EmployeeName", typeof(string), typeof(ConfirmLeaveDialog));
        public static readonly DependencyProperty SelectedRangeHasWorkingDaysProperty = DependencyProperty.Register("SelectedRangeHasWorkingDays", typeof(bool), typeof(ConfirmLeaveDialog));
        public static readonly DependencyProperty IsBatchProperty = DependencyProperty.Register("IsBatch", typeof(bool), typeof(ConfirmLeaveDialog));
        public static readonly DependencyProperty IsWorkingDaysOnlyProperty = DependencyProperty.Register("IsWorkingDaysOnly", typeof(bool), typeof(ConfirmLeaveDialog));
        public static readonly DependencyProperty IsApplyToAllProperty = DependencyProperty.Register("IsApplyToAll", typeof(bool), typeof(ConfirmLeaveDialog));

        /// <summary>
        /// Constructor
        /// </summary>
        public ConfirmLeaveDialog(Employee employee, List<System.DateTime> dates, bool isBatch)
        {
            EmployeeName = employee.FullName;
            // Both flags start from the same HasWorkingDays result for the selected dates, but
            // they are separate dependency properties, so a later change to one leaves the other
            // as it was.
            SelectedRangeHasWorkingDays = IsWorkingDaysOnly = employee.HasWorkingDays(dates);
            IsBatch = isBatch;

            // The properties are set before InitializeComponent, so they already hold their values
            // when the XAML content and its bindings are created.
            InitializeComponent();
        }

        /// <summary>
        /// Continue button click event.
        /// </summary>
        private void ContinueButton_Click(object sender, RoutedEventArgs args)
        {
            // For a window opened with ShowDialog, true is the value ShowDialog returns to the
            // caller as the signal to go ahead.
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Cancel button click event.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            // False is what ShowDialog returns to the caller when the booking is abandoned.
            DialogResult = false;
            Close();
        }
    }
    /// <summary>
    /// Gives the same date one year earlier; a 29 February value becomes 28 February of the
    /// previous year, because AddYears moves to the last valid day of the month.
    /// </summary>
    internal class DateToPreviousYearConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or any input that is not a DateTime gives null instead of an invalid-cast
            // exception.
            if (value == null || !(value is DateTime))
                return null;

            return ((DateTime) value).AddYears(-1);
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is passed back unchanged, not shifted forward a year.
            return value;
        }
    }
}
