using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;
using Belvovan.Windows.Navigation;

namespace Belvovan.UK.BrightPay.UI.Payroll
{
    /// <summary>
    /// The Payroll screen: one pay period, its payslips, and the payslip selected.
    /// </summary>
    public partial class PayrollControl : Belvovan.UK.BrightPay.Controls.UserControl, INavigationPathHandler
    {
        public PayrollControl()
        {
            InitializeComponent();
        }

        /// <summary>The period shown.</summary>
        public Period Period { get; private set; }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;

            PeriodComboBox.ItemsSource = Entities.Periods.ToList().OrderBy(e => e.Type.Name).ThenBy(e => e.Number).ToList();
        }

        void INavigationPathHandler.Navigate(NavigationPath navigationPath)
        {
            // "Payroll/Monthly[Number=3]" shows month 3; "Payroll" alone leaves the period as it is.
            if (!navigationPath.HasInstructions())
                return;

            NavigationInstruction instruction = navigationPath.Instructions.First();
            if (!instruction.HasParameter("Number") || !int.TryParse(instruction["Number"], out int number))
                return;

            Period period = Entities.Periods.FirstOrDefault(e => e.Type.Name == instruction.Name && e.Number == number);
            if (period == null)
                return;

            Period = period;
            PeriodComboBox.SelectionChanged -= PeriodComboBox_SelectionChanged;
            PeriodComboBox.SelectedItem = period;
            PeriodComboBox.SelectionChanged += PeriodComboBox_SelectionChanged;
            PayslipsListBox.ItemsSource = period.Payslips.OrderBy(e => e.Employee.Surname).ThenBy(e => e.Employee.Name).ToList();
            PayslipControl.DataContext = null;
        }

        private void PeriodComboBox_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            if (!(PeriodComboBox.SelectedItem is Period period))
                return;

            this.FindNavigator().Navigate(Dispatcher, string.Format("Payroll/{0}[Number={1}]", period.Type.Name, period.Number));
        }

        private void PayslipsListBox_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            // Leaving a payslip with unsaved changes asks first; a refusal keeps it selected.
            if (PayslipControl.DataContext != null && !PayslipControl.AskToSaveChanges())
            {
                PayslipsListBox.SelectionChanged -= PayslipsListBox_SelectionChanged;
                PayslipsListBox.SelectedItem = PayslipControl.DataContext;
                PayslipsListBox.SelectionChanged += PayslipsListBox_SelectionChanged;
                return;
            }

            PayslipControl.DataContext = PayslipsListBox.SelectedItem as Payslip;
        }
    }
}
