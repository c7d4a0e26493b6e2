using System.Windows;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips
{
    /// <summary>
    /// Asks for the multiple of the standard rate an hourly or daily payment is paid at (e.g. 1.5
    /// for time and a half).
    /// </summary>
    public partial class RateMultiplierDialog : Belvovan.UK.BrightPay.Controls.Window
    {
        public static readonly DependencyProperty MultiplierProperty = DependencyProperty.Register(nameof(Multiplier), typeof(decimal), typeof(RateMultiplierDialog), new PropertyMetadata(1m));

        public RateMultiplierDialog(IPayslipItem payment)
        {
            DataContext = payment;
            InitializeComponent();
        }

        public decimal Multiplier
        {
            get => (decimal)GetValue(MultiplierProperty);
            set => SetValue(MultiplierProperty, value);
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            if (!this.Validate(false) || Multiplier <= 0) return;

            DialogResult = true;
            Close();
        }
    }
}
