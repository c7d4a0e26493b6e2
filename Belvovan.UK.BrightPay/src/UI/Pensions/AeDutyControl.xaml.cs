/*
 * Lets the user choose which automatic enrolment duty statement applies to the Employer held in
 * the DataContext. A routed command handler writes the chosen AeDuty onto the Employer and, if the
 * main window's entities report changes, asks the enclosing binding-state control to re-evaluate
 * its commands. IsValid shows a message dialog and returns false while no statement has been
 * chosen.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Belvovan.Windows;
using Belvovan.UK.BrightPay.Controls;
using Window = System.Windows.Window;
using UserControl = System.Windows.Controls.UserControl;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Pensions;

public partial class AeDutyControl : UserControl
{
    /// <summary>
    /// The cast throws if the DataContext is something other than an Employer.
    /// </summary>
    public Employer Employer => (Employer)DataContext;

    public AeDutyControl()
    {
        InitializeComponent();
    }

    private void GoToPage_Executed(object sender, ExecutedRoutedEventArgs args)
    {
        // Any parameter that is not an AeDuty, null included, resets the choice to
        // StatementNotSignedOff, which IsValid then rejects.
        var aeDuty = (args.Parameter is AeDuty) 
            ? (AeDuty)args.Parameter 
            : AeDuty.StatementNotSignedOff;

        Employer.AeDuty = aeDuty;

        var window = this.FindWindow<MainWindow>();

        // If no MainWindow is found, the duty is still set but no refresh is triggered.
        if(window != null && window.Entities.HasChanges(false))
        {
            //Fire the binding state to re-evaluate command availability,
            //e.g. the Save command.

            var bindingStateControl = this
                .FindAncestor<BindingStateTrackingUserControl>();

            bindingStateControl?.OnDataContextChanged();
        }
    }

    internal bool IsValid()
    {
        if(Employer.AeDuty == AeDuty.StatementNotSignedOff)
        {
            var dialog = new MessageDialog
            { 
                Title = "BrightPay 2025/26",
                Message = "Please choose which automatic enrolment statement applies to you.",
                AdditionalInformation = "This information is required and must be completed before the employer details can be saved.",
                Owner = Window.GetWindow(this)
            };

            // ShowDialog blocks until the user dismisses the dialog, so false is returned only
            // after that.
            dialog.ShowDialog();
            return false;
        }

        return true;
    }
}
