/*
 * Edits the employer's payslip document options through controls bound to the Employer set as the
 * data context. On load it records whether Entities already held unsaved changes. OK saves only
 * when there were none before. Cancel reverts the employer properties bound to check boxes in the
 * window.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Payroll;

public partial class PayslipDocumentOptionsDialog
{
    /// <summary>
    /// If the context already had pending changes when the dialog opened, OK does not save, so
    /// unrelated earlier edits are not committed here; this dialog's own edits then stay pending in
    /// the context.
    /// </summary>
    private bool _alreadyHasChanges;

    private Employer? Employer => DataContext as Employer;

    public PayslipDocumentOptionsDialog(Employer employer)
    {
        DataContext = employer;

        InitializeComponent();
    }

    private void Window_Loaded(object sender, RoutedEventArgs args)
    {
        // Unhooking keeps the snapshot from being retaken if Loaded is raised again.
        Loaded -= Window_Loaded;
        _alreadyHasChanges = Entities.HasChanges();
    }

    private void OkButton_Click(object sender, RoutedEventArgs args)
    {
        args.Handled = true;
        if (!_alreadyHasChanges) Entities.SaveChanges();
        DialogResult = true;
        Close();
    }

    private void CancelButton_Click(object sender, RoutedEventArgs args)
    {
        args.Handled = true;
        // Cancel rolls back only the properties bound to a CheckBox's IsChecked on this employer's
        // state entry; edits made through any other control stay in the context.
        var objectStateEntry = Entities.ObjectStateManager.GetObjectStateEntry(Employer);
        foreach (var checkBox in this.FindDescendants<System.Windows.Controls.CheckBox>())
        {
            var propertyName = checkBox.GetBindingExpression(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty)?.ParentBinding?.Path?.Path;
            if (!string.IsNullOrEmpty(propertyName)) objectStateEntry.RejectPropertyChanges(propertyName);
        }

        DialogResult = false;
        Close();
    }
}
