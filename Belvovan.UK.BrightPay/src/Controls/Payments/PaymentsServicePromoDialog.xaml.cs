using System.Windows;
using Belvovan.UK.BrightPay.Properties;

namespace Belvovan.UK.BrightPay.Controls.Payments
{
    /// <summary>
    /// Tells the user about the payments service when they pay by credit transfer; it can be
    /// turned off for good (Settings.IsPaymentsServicePromoDisabled).
    /// </summary>
    public partial class PaymentsServicePromoDialog
    {
        public PaymentsServicePromoDialog()
        {
            InitializeComponent();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs args)
        {
            if (_isDisabledCheckBox.IsChecked.GetValueOrDefault())
            {
                Settings.Default.IsPaymentsServicePromoDisabled = true;
                Settings.Default.Save();
            }

            Close();
        }
    }
}
