using System.Linq;
using System.Windows;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips
{
    /// <summary>
    /// The payslip in the DataContext, with the calendar days of its period that carry leave;
    /// saved or reverted as a whole.
    /// </summary>
    public partial class PayslipControl : Belvovan.UK.BrightPay.Controls.StateTrackingUserControl
    {
        public PayslipControl()
        {
            InitializeComponent();
            // The FrameworkElement event, which also reports a payslip being cleared.
            ((FrameworkElement) this).DataContextChanged += PayslipControl_DataContextChanged;
        }

        public Payslip Payslip => DataContext as Payslip;

        private void PayslipControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            UpdateCalendarEvents();
        }

        /// <summary>
        /// Reads again the employee's days in the payslip's period, e.g. after a leave was changed.
        /// </summary>
        public void UpdateCalendarEvents()
        {
            Payslip payslip = Payslip;
            CalendarEventsItemsControl.ItemsSource = payslip?.Employee?.Days
                .Where(e => e.Date >= payslip.Period.StartDate && e.Date <= payslip.Period.EndDate)
                .OrderBy(e => e.Date)
                .ToList();
        }
    }
}
