using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips
{
  /// <summary>
  /// Interaction logic for DailyRateDialog.xaml
  /// </summary>
  public partial class DailyRateDialog : Window
  {
    public static readonly DependencyProperty UsageProperty =
      DependencyProperty.Register(nameof(Usage), typeof(RateUsage), typeof(DailyRateDialog), new PropertyMetadata(RateUsage.None));

    public RateUsage Usage
    {
      get { return (RateUsage)GetValue(UsageProperty); }
      set { SetValue(UsageProperty, value); }
    }

    public IPayee Payee { get; set; }

    /// <summary>
    /// Save assumes the caller has set DataContext to a DailyRate before the dialog is shown.
    /// </summary>
    public DailyRate DailyRate => (DailyRate)DataContext;

    public DailyRateDialog(IPayee payee)
    {
      Payee = payee;
      InitializeComponent();
    }

    private void UsageTextBox_SourceUpdated(object sender, DataTransferEventArgs args)
    {
      // The description may be left empty only for a custom rate. The box is then
      // re-read from its source so it follows the changed rule.
      _descriptionTextBoxValidationRule.IsNullOrEmptyAllowed = Usage == RateUsage.None;
      _descriptionTextBox.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
    }

    private void Save_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      // The dialog stays open and nothing is written while any input fails validation.
      if (!this.Validate(false))
      {
        return;
      }

      // Usage sets the rate's scope. None marks it custom (for this payment only), Payee ties it
      // to this one payee, and Employer keeps it for the employer but withdraws it from the other
      // kind of payee. A payee that is neither Employee
      // nor Subcontractor leaves the rate unchanged, yet it is still saved.
      if (Usage == RateUsage.None)
      {
        DailyRate.IsCustom = true;
      }
      else if (Usage == RateUsage.Payee)
      {
        if (Payee is Employee)
        {
          DailyRate.Employee = (Employee)Payee;
        }
        else if (Payee is Subcontractor)
        {
          DailyRate.Subcontractor = (Subcontractor)Payee;
        }
      }
      else if (Usage == RateUsage.Employer)
      {
        if (Payee is Employee)
        {
          DailyRate.IsAvailableToSubcontractors = false;
        }
        else if (Payee is Subcontractor)
        {
          DailyRate.IsAvailableToEmployees = false;
        }
      }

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
