/*
 * Shows a benefit payment's settings inside a popup and can open the full benefits dialog for that
 * payment's benefit.
 */
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Controls;
using Belvovan.Windows;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.UI.Employees.Benefits;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips.Settings
{
    public partial class BenefitPaymentSettingsControl : UserControl
    {
        private BenefitPayment BenefitPayment => (BenefitPayment)DataContext;

        public BenefitPaymentSettingsControl() => InitializeComponent();

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;
            // Takes the popup's data context only when it is a BenefitPayment and sets null for
            // anything else. Unhooking Loaded first keeps this subscription from being added
            // twice.
            this.FindAncestor<Popup>().DataContextChanged += (s, a) => DataContext = a.NewValue is BenefitPayment ? a.NewValue : null;
        }

        private void Button_Click(object sender, RoutedEventArgs args)
        {
            var mainWindow = this.FindWindow<MainWindow>();
            // Pending changes are saved before the modal dialog opens on the benefit's employee.
            mainWindow.Entities.SaveChanges();

            var dialog = new BenefitsDialog(BenefitPayment.Benefit)
            {
                DataContext = BenefitPayment.Benefit.Employee,
                Owner = mainWindow
            };

            dialog.ShowDialog();
        }
    }
}
