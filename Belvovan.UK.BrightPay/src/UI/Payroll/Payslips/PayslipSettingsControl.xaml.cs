/*
 * Shows a payslip's settings and opens the National Insurance table dialog for that payslip's
 * employee. The DataContext must be a Payslip, because the button handler casts it to read the
 * employee's name and surname.
 */
using System.Windows.Controls;
using Belvovan.Diagnostics;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.UI.Employees;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips
{
    /// <summary>
    /// The payslip settings sub-control.
    /// </summary>
    public partial class PayslipSettingsControl
    {
        /// <summary>
        /// Instantiates a new payslip settings control.
        /// </summary>
        public PayslipSettingsControl()
        {
            InitializeComponent();
        }

        #region - - Button / Field Events - -

        private void NationalInsuranceTableButton_Click(object sender, System.Windows.RoutedEventArgs args)
        {
            // The dialog shares this control's DataContext, so it works on the same payslip, and
            // its entity name is the employee's name and surname joined by a space.
            new NationalInsuranceTableDialog
            {
                DataContext = DataContext,
                EntityName = "{0} {1}".FormatInvariantWith(((Payslip) DataContext).Employee.Name, ((Payslip) DataContext).Employee.Surname),
                Title = "BrightPay 2012/13",
                OwnerControl = this
            }.ShowDialog();
        }

        #endregion
    }
}
