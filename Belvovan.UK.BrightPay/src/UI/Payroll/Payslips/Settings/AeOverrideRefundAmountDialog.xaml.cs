/*
 * Lets the user edit an addition's amount and employer refund amount. The values from load are
 * kept, so OK flags the addition as overridden only when either value has moved, and Cancel writes
 * the kept values back. Window_Loaded has to run before either button is clicked, because it is
 * what fills those values.
 */
using System.Windows;
using Belvovan.Windows;
using Belvovan.Windows.Validation;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips.Settings
{
    public partial class AeOverrideRefundAmountDialog : Belvovan.UK.BrightPay.Controls.Window
    {
        private decimal _previousAmount;
        private decimal _previousEmployerAmount;

        public Addition Addition => (Addition)DataContext;

        public AeOverrideRefundAmountDialog() => InitializeComponent();

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Unhooking first means a later Loaded cannot replace the snapshot with already edited
            // values.
            Loaded -= Window_Loaded;
            _previousAmount = Addition.Amount;
            _previousEmployerAmount = Addition.AeEmployerRefundAmount;
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            if (!this.Validate(false)) return;

            // For example, an Amount of 10 retyped as 12 sets the flag, while 12 typed back to 10
            // does not. An unchanged pair leaves any existing flag as it was.
            if (_previousAmount != Addition.Amount || _previousEmployerAmount != Addition.AeEmployerRefundAmount)
            {
                Addition.AeIsAmountOverridden = true;
            }

            DialogResult = true;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            Addition.Amount = _previousAmount;
            Addition.AeEmployerRefundAmount = _previousEmployerAmount;
            DialogResult = false;
            Close();
        }
    }
}
