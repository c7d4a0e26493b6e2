/*
 * Menu handlers that act on the payslip bound as this control's DataContext. Four top-up handlers
 * loop over each automatic enrolment qualifying scheme deduction on that payslip and call a top-up
 * method on it. The ignore handler first asks the user to confirm and only then tells the payslip
 * to stop flagging under-contribution. The Payslip property casts DataContext directly, so a click
 * with a non-Payslip DataContext throws.
 */
using System.Windows;
using System.Windows.Controls;
using Belvovan.Windows;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips.Notifications
{

    /// <summary>
    /// Interaction logic for AeNotificationControl.xaml
    /// </summary>
    public partial class AeNotificationControl
    {

        /// <summary>
        /// Gets the payslip.
        /// </summary>
        /// <value>The payslip.</value>
        public Payslip Payslip => (Payslip) DataContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="AeNotificationControl"/> class.
        /// </summary>
        public AeNotificationControl()
            => InitializeComponent();

        private void AeApplyMinimumContributionRatesMenuItem_Click(object sender, RoutedEventArgs args)
        {
            // Each deduction is topped up on its own; a payslip with no qualifying deductions is
            // left unchanged.
            foreach (var ss in Payslip.AeQualifyingSchemeDeductions)
                ss.TopUpContributionRates();
        }

        private void AeIncreaseEmployerContributionRateMenuItem_Click(object sender, RoutedEventArgs args)
        {
            foreach (var ss in Payslip.AeQualifyingSchemeDeductions)
                ss.TopUpEmployerContributionRate();
        }

        private void AeTopUpAvcMenuItem_Click(object sender, RoutedEventArgs args)
        {
            // The flag is false here and true in the employer AVC handler below.
            foreach (var ss in Payslip.AeQualifyingSchemeDeductions)
                ss.TopUpAvc(false);
        }

        private void AeTopUpEmployerAvcMenuItem_Click(object sender, RoutedEventArgs args)
        {
            foreach (var ss in Payslip.AeQualifyingSchemeDeductions)
                ss.TopUpAvc(true);
        }

		// user wants to ignore warning and continue with calcs
		private void AeIgnoreUnderContributionMenuItem_Click(object sender, RoutedEventArgs args)
		{
			// Owner is the hosting window, so the dialog opens modally over it.
			var dialog = new Windows.YesNoDialog
			{
				Title = "BrightPay 2025/26",
				Message = "Are you sure to want to ignore warnings about pension scheme contributions being below the required minimum level for this membership?",
				AdditionalInformation = "If you continue, BrightPay will no longer validate contribution amounts and you will " +
				                        "need to manually ensure ongoing compliance with your automatic enrolment duties.",
				Owner = Window.GetWindow(this)
			};
			
			// back off if not confirmed
			if (dialog.ShowDialog() != true)
				return;
			
			// Reached only when ShowDialog returned true; No or closing the dialog leaves the
			// payslip untouched.
			Payslip.AeIgnoreUnderContribution();
		}

    }

}
