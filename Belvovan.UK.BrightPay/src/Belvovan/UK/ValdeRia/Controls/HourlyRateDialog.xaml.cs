/*
 * A modal window edits the HourlyRate held in its DataContext for the payee passed to its
 * constructor. When Usage changes through its text box, the description check is loosened or
 * tightened to match. Saving validates the fields, applies the chosen scope to the rate, and
 * closes with a true DialogResult. Closing by other means returns false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.UK.ValdeRia.Data;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.ValdeRia.Controls
{
  /// <summary>
  /// Interaction logic for HourlyRateDialog.xaml
  /// </summary>
  public partial class HourlyRateDialog : Window
  {
    /// <summary>
    /// AllPayees is the default, and it is the only usage that lets the description stay empty.
    /// </summary>
    public static readonly DependencyProperty UsageProperty =
      DependencyProperty.Register(nameof(Usage), typeof(RateUsage), typeof(HourlyRateDialog), new PropertyMetadata(RateUsage.AllPayees));

    public RateUsage Usage
    {
      get { return (RateUsage)GetValue(UsageProperty); }
      set { SetValue(UsageProperty, value); }
    }

    public IPayee Payee { get; set; }

    public HourlyRate HourlyRate => (HourlyRate)DataContext;

    public HourlyRateDialog(IPayee payee)
    {
      Payee = payee;
      InitializeComponent();
    }

    private void UsageTextBox_SourceUpdated(object sender, DataTransferEventArgs args)
    {
      _descriptionTextBoxValidationRule.IsNullOrEmptyAllowed = Usage == RateUsage.AllPayees;
      // Pushing the source value back re-runs validation, so an error shown under the old rule
      // appears or clears at once.
      _descriptionTextBox.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
    }

    private void Save_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      // If any rule fails, the window stays open and the rate is left untouched.
      if (!this.Validate(false))
      {
        return;
      }

      if (Usage == RateUsage.AllPayees)
      {
        HourlyRate.IsCustom = true;
      }
      else if (Usage == RateUsage.Payee)
      {
        if (Payee is Employee)
        {
          HourlyRate.Employee = (Employee)Payee;
        }
        else if (Payee is Subcontractor)
        {
          HourlyRate.Subcontractor = (Subcontractor)Payee;
        }
      }
      else if (Usage == RateUsage.PayeeType)
      {
        if (Payee is Employee)
        {
          HourlyRate.IsAvailableToSubcontractors = false;
        }
        else if (Payee is Subcontractor)
        {
          HourlyRate.IsAvailableToEmployees = false;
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
