/*
 * Binds a piece payment's settings to the enclosing popup's data context.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Belvovan.Windows;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips.Settings
{
    public partial class PiecePaymentSettingsControl : UserControl
    {
        public PiecePaymentSettingsControl() => InitializeComponent();

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;
            // Any data context other than a PiecePayment becomes null, and removing the Loaded
            // handler first keeps this subscription single.
            this.FindAncestor<Popup>().DataContextChanged += (s, a) => DataContext = a.NewValue is PiecePayment ? a.NewValue : null;
        }
    }
}
