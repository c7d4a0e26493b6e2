using System.Windows;
using System.Windows.Controls;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips
{
    /// <summary>
    /// The fields of a deduction type (the data context), and whether it is one the employer pays.
    /// </summary>
    public partial class DeductionTypeDetailsControl : UserControl
    {
        public static readonly DependencyProperty IsEmployerTypeProperty = DependencyProperty.Register("IsEmployerType", typeof(bool), typeof(DeductionTypeDetailsControl));

        public bool IsEmployerType
        {
            get { return (bool)GetValue(IsEmployerTypeProperty); }
            set { SetValue(IsEmployerTypeProperty, value); }
        }

        public DeductionTypeDetailsControl()
        {
            InitializeComponent();
        }
    }
}
