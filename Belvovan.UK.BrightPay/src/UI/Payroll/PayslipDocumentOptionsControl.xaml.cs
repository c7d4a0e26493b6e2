using Belvovan.Windows.Controls;

namespace Belvovan.UK.BrightPay.UI.Payroll
{
    /// <summary>
    /// The payslip options (the employer's payslip settings) offered when payslips are printed,
    /// exported or e-mailed.
    /// </summary>
    public partial class PayslipDocumentOptionsControl : MenuToggleButton
    {
        public PayslipDocumentOptionsControl()
        {
            InitializeComponent();
        }
    }
}
