/*
 * Shows an ignored auto-enrolment status for the current Payslip. Each time the control becomes
 * visible after loading, it recomputes a future-action description and stores it in a dependency
 * property that the markup can bind to. The unignore command resets auto enrolment to the current
 * pay period, but only after the user confirms a warning that the reset cannot be undone.
 */
using System.Windows;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Support;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
  public partial class IgnoredControl : StatusControl
  {
    // ==============================================================================================================
    // Fields
    // ==============================================================================================================

    public static readonly DependencyProperty FutureActionDescriptionProperty = DependencyProperty.Register(nameof(FutureActionDescription), typeof(string), typeof(IgnoredControl));

    // ==============================================================================================================
    // Properties
    // ==============================================================================================================

    public string FutureActionDescription
    {
      get => (string)GetValue(FutureActionDescriptionProperty);
      set => SetValue(FutureActionDescriptionProperty, value);
    }

    // ==============================================================================================================
    // Constructors
    // ==============================================================================================================

    public IgnoredControl()
    {
      InitializeComponent();
    }

    // ==============================================================================================================
    // Private Methods
    // ==============================================================================================================

    private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
    {
      // Returns before the control has loaded and while it is being hidden, so Payslip is read
      // only when the control is shown. A NewValue that is not a bool does not stop the refresh.
      if (!IsLoaded || args.NewValue is bool isVisible && !isVisible)
        return;
      FutureActionDescription = PensionsUI.PayslipAeIgnoredFutureActionDescription(Payslip);
    }

    /// <summary>
    /// Handles the unignore command. A No answer and a closed dialog both leave the payslip
    /// untouched, because GetValueOrDefault turns a null result into false.
    /// </summary>
    private void AeUnignore_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      var dialog = new YesNoDialog { Title = "BrightPay 2025/26", Message = "Are you sure you wish to reset auto enrolment for " + Payslip.Employee.FullName + " to the current pay period?", AdditionalInformation = "WARNING: Resetting will completely undo any auto enrolment actions in future pay periods (including scheme membership), and cannot be undone.", Owner = Window.GetWindow(this) };
      if (!dialog.ShowDialog().GetValueOrDefault())
        return;
      Payslip.AeUnignore();
    }
  }
}
