using System;
using System.Windows.Input;
using Belvovan.IE.BrightPay.Data;

namespace Belvovan.IE.BrightPay.UI.AutoEnrolment
{
    /// <summary>
    /// Edits how one payslip's line item IDs go into the AECS. The
    /// settings are edited in place; the caller keeps them only when the dialog returns true.
    /// </summary>
    public partial class AecsPayslipAssociationSettingsDialog
    {
        public Array LineItemIdHandlings { get; } = Enum.GetValues(typeof(AecsPayslipAssociationLineItemIdHandling));

        public Array FieldHandlings { get; } = Enum.GetValues(typeof(AecsPayslipAssociationFieldHandling));

        public AecsPayslipAssociationSettingsDialog(Payslip payslip, AecsPayslipAssociationSettings settings)
        {
            DataContext = settings;
            Title = string.Format("AECS Settings - {0} {1}", payslip.Employee.Name, payslip.Employee.Surname);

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
