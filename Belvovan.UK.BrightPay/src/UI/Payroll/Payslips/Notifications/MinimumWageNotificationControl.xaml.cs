using System.Windows;
using Belvovan.Windows;
using Belvovan.UK.BrightPay.Data;
using Window = Belvovan.UK.BrightPay.Controls.Window;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips.Notifications
{
    /// <summary>
    /// Interaction logic for MinimumWageNotificationControl.xaml
    /// </summary>
    public partial class MinimumWageNotificationControl
    {

        /// <summary>
        /// Gets the payslip.
        /// </summary>
        /// <value>The payslip.</value>
        public Payslip Payslip => (Payslip) DataContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="MinimumWageNotificationControl"/> class.
        /// </summary>
        public MinimumWageNotificationControl()
            => InitializeComponent();

        // turn off flag and continue as normal
        private void TurnOffMinimumWageFlagButton_Click(object sender, RoutedEventArgs args)
        {
            var dialog = new Windows.YesNoDialog
			{
				Title = "BrightPay 2025/26",
				Message = "Are you sure you want to turn off flagging where employees are paid below minimum wage?",
				AdditionalInformation = "This option can be re-enabled at EMPLOYER → Edit Employer Details → Typical Employee.",
				Owner = Window.GetWindow(this)
			};
			
			// back off if not confirmed
			if (dialog.ShowDialog() != true)
				return;

			// This is an employer-wide setting rather than a per-payslip one, so it is saved at
			// once and stops flagging for all employees until re-enabled.
			Payslip.Context.Employer.IsMinimumWageFlagEnabled = false;
            Payslip.Context.SaveChanges();
        }
    }
}
