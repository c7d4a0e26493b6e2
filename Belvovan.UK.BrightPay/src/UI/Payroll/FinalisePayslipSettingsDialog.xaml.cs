using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Belvovan.UK.BrightPay.UI.Payroll
{
    /// <summary>
    /// The settings of one employee (the data context) used when their payslip is finalised;
    /// changes are applied only on OK.
    /// </summary>
    public partial class FinalisePayslipSettingsDialog
    {
        public static readonly DependencyProperty SuggestedPayDateProperty = DependencyProperty.Register("SuggestedPayDate", typeof(DateTime), typeof(FinalisePayslipSettingsDialog));

        public DateTime SuggestedPayDate
        {
            get { return (DateTime)GetValue(SuggestedPayDateProperty); }
            set { SetValue(SuggestedPayDateProperty, value); }
        }

        public FinalisePayslipSettingsDialog(DateTime suggestedPayDate)
        {
            SuggestedPayDate = suggestedPayDate;
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            _paymentMethodComboBox.GetBindingExpression(Selector.SelectedItemProperty)?.UpdateSource();
            DialogResult = true;
            Close();
        }
    }
}
