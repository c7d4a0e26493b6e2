using System;
using System.Windows;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips.Settings
{
    /// <summary>
    /// Sets the period payment in the DataContext to an annual salary's share for one period of
    /// its payslip's frequency (e.g. 30,000 a year is 2,500.00 a month).
    /// </summary>
    public partial class FromAnnualSalaryDialog : Belvovan.UK.BrightPay.Controls.Window
    {
        public static readonly DependencyProperty AnnualSalaryProperty = DependencyProperty.Register(nameof(AnnualSalary), typeof(decimal?), typeof(FromAnnualSalaryDialog));

        public FromAnnualSalaryDialog() => InitializeComponent();

        public decimal? AnnualSalary
        {
            get => (decimal?)GetValue(AnnualSalaryProperty);
            set => SetValue(AnnualSalaryProperty, value);
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            if (!this.Validate(false) || AnnualSalary == null) return;

            // Anything other than a period payment is left as it is.
            if (DataContext is PeriodPayment periodPayment)
            {
                periodPayment.Amount = Math.Round(AnnualSalary.Value / periodPayment.Payslip.Period.Type.NumberInYear, 2, MidpointRounding.AwayFromZero);
                periodPayment.Payslip.Context.SaveChanges();
            }

            DialogResult = true;
            Close();
        }
    }
}
