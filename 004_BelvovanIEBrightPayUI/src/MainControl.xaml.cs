using System.Linq;
using System.Windows;
using Belvovan.IE.BrightPay.Data;

namespace Belvovan.IE.BrightPay.UI
{
    /// <summary>
    /// The screens of an open employer file, one shown at a time: the employees, and the payroll
    /// of the open period (its RPN and submission popups, the payslips' RPN and PSR status).
    /// </summary>
    public partial class MainControl : Belvovan.IE.BrightPay.Controls.UserControl
    {
        public MainControl()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;
            Refresh();
        }

        /// <summary>
        /// Lists the employees, and the payslips of the first period that has open ones.
        /// </summary>
        private void Refresh()
        {
            EmployeesListBox.ItemsSource = Entities.Employees.ToList().OrderBy(e => e.Surname).ThenBy(e => e.Name).ToList();

            var period = Entities.Payslips.Where(e => e.IsOpen).Select(e => e.Period).OrderBy(e => e.EndDate).FirstOrDefault();
            RpnPopupControl.DataContext = PayrollSubmissionsPopupControl.DataContext = period;
            PeriodTextBlock.Text = period == null ? "No open payslips" : string.Format("{0} {1}, ending {2:d MMMM yyyy}", period.Type.Name, period.Number, period.EndDate);
            PayslipsListView.ItemsSource = period?.Payslips.Where(e => e.IsOpen).OrderBy(e => e.Employee.Surname).ToList();
        }

        private void SectionButton_Click(object sender, RoutedEventArgs args)
        {
            foreach (var section in new UIElement[] { EmployeesSection, PayrollSection })
                section.Visibility = section == ((FrameworkElement)sender).Tag ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
