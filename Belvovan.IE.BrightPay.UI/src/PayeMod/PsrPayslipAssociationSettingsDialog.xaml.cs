using System;
using System.Windows.Input;
using Belvovan.IE.BrightPay.Data;

namespace Belvovan.IE.BrightPay.UI.PayeMod
{
    /// <summary>
    /// Edits how one payslip's line item IDs and start and leave dates go into the PSR. The
    /// settings are edited in place; the caller keeps them only when the dialog returns true.
    /// </summary>
    public partial class PsrPayslipAssociationSettingsDialog
    {
        public Array FieldHandlings { get; } = Enum.GetValues(typeof(PsrPayslipAssociationFieldHandling));

        public PsrPayslipAssociationSettingsDialog(Payslip payslip, PsrPayslipAssociationSettings settings)
        {
            DataContext = settings;
            Title = string.Format("PSR Settings - {0} {1}", payslip.Employee.Name, payslip.Employee.Surname);

            InitializeComponent();
        }

        private void Save_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            DialogResult = true;
            Close();
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            DialogResult = false;
            Close();
        }
    }
}
