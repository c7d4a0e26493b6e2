using System.Windows;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips.Notifications
{
    /// <summary>
    /// Interaction logic for AgeNotificationControl.xaml
    /// </summary>
    public partial class AgeNotificationControl
    {

        /// <summary>
        /// Gets the payslip.
        /// </summary>
        /// <value>The payslip.</value>
        public Payslip Payslip => (Payslip) DataContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="AgeNotificationControl"/> class.
        /// </summary>
        public AgeNotificationControl()
            => InitializeComponent();

        /// <summary>
        /// Applied straight away with no confirmation, unlike the pension and minimum-wage fixes,
        /// which ask first.
        /// </summary>
        private void FixAgeButton_Click(object sender, RoutedEventArgs args)
            => Payslip.FixAge();

    }

}
