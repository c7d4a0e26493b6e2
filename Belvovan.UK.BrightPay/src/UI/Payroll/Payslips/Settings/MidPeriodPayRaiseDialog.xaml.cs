using System.Windows;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips.Settings
{
    /// <summary>
    /// Asks for a period payment's amount in the period of a pay raise and its new amount for
    /// the periods after; either is null until entered.
    /// </summary>
    public partial class MidPeriodPayRaiseDialog : Belvovan.UK.BrightPay.Controls.Window
    {
        public static readonly DependencyProperty ThisPeriodAmountProperty = DependencyProperty.Register(nameof(ThisPeriodAmount), typeof(decimal?), typeof(MidPeriodPayRaiseDialog));
        public static readonly DependencyProperty NewPeriodPayAmountProperty = DependencyProperty.Register(nameof(NewPeriodPayAmount), typeof(decimal?), typeof(MidPeriodPayRaiseDialog));

        public MidPeriodPayRaiseDialog() => InitializeComponent();

        public decimal? ThisPeriodAmount
        {
            get => (decimal?)GetValue(ThisPeriodAmountProperty);
            set => SetValue(ThisPeriodAmountProperty, value);
        }

        public decimal? NewPeriodPayAmount
        {
            get => (decimal?)GetValue(NewPeriodPayAmountProperty);
            set => SetValue(NewPeriodPayAmountProperty, value);
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            if (!this.Validate(false)) return;

            DialogResult = true;
            Close();
        }
    }
}
