/*
 * Dialog listing an employee's payslip state changes, which are read once when the dialog is
 * built.
 */
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Belvovan.UK.BrightPay.Data;


namespace Belvovan.UK.BrightPay.UI.Employees
{
    public partial class PayslipAuditLogDialog : Window
    {
        #region Provides the data source for the payslip audit log grid.

        public CollectionViewSource StateChanges { get; set; }

        #endregion

        #region Construction

        public PayslipAuditLogDialog(Data.Employee employee)
        {
            // Created before InitializeComponent so the grid binding finds the view source; ToList
            // takes a snapshot, so later changes appear only in a newly opened dialog.
            StateChanges = new CollectionViewSource {
                Source = PayslipStateChange.SelectAll(employee).ToList()
            };

            InitializeComponent();
        }

        #endregion
    }
}
