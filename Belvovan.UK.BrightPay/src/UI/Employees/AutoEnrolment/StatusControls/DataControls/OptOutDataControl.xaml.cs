/*
 * Code-behind for a WPF control showing the opt-out details of an auto-enrolment. On first load it
 * copies the opt-out reference from the payslip in its DataContext into a bindable property. A
 * hyperlink lets the user correct an enrolment's opt-out date through a date prompt, after which
 * the payslip is calculated again.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;
namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls.DataControls;

public partial class OptOutDataControl : System.Windows.Controls.UserControl, IComponentConnector
{
    public static readonly DependencyProperty OptOutReferenceProperty = DependencyProperty.Register(nameof(OptOutReference), typeof(string), typeof(OptOutDataControl));
    public string OptOutReference
    {
        get => (string)GetValue(OptOutReferenceProperty);
        set => SetValue(OptOutReferenceProperty, value);
    }
    
    // Constructor 
    public OptOutDataControl()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Unhooking the handler first makes the body run for the first Loaded event only.
    /// </summary>
    private void UserControl_Loaded(object sender, RoutedEventArgs args)
    {
        // Remove... 
            Loaded -= UserControl_Loaded;
        // Opt-out reference?
            var optOutReference = ((DataContext as Payslip)?.AeMostRecentOptedOutOrCeasedEnrolment)?.OptOutReference;
            // References starting with the "_MANUAL_" prefix are not copied, so OptOutReference
            // keeps its previous value, which is null if it was never set.
            if (optOutReference is not null && !optOutReference.StartsWith("_MANUAL_"))
            {
                OptOutReference = optOutReference;
            }
    }
    
    private void OptOutDateHyperlink_Click(object sender, RoutedEventArgs args)
    {
        // The hyperlink's own DataContext must be an AeEnrolment, separate from the control's
        // Payslip context; otherwise the click does nothing.
        if (((System.Windows.Documents.Hyperlink)sender).DataContext is not AeEnrolment enrolment) return;

        var dialog = new DatePromptDialog { Title = "BrightPay 2025/26", Message = "To correct the opt-out date, enter a new value below.", Value = enrolment.OptOutDate, Owner = Window.GetWindow(this) };
        // Cancelling the dialog or leaving it empty keeps the existing date, so OptOutDate is
        // never cleared here.
        if (dialog.ShowDialog() != true || !dialog.Value.HasValue)
        {
            return;
        }

        enrolment.OptOutDate = dialog.Value;
        (DataContext as Payslip)?.Calculate();
    }
}
