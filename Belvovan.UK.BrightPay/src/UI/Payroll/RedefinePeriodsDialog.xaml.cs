/*
 * Asks a yes/no question: each button sets DialogResult and closes the window, so ShowDialog
 * returns true or false to the caller.
 */
using System.Windows;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.UI.Payroll
{
  internal partial class RedefinePeriodsDialog : Window
  {
    public PeriodType PeriodType { get; set; }

    public RedefinePeriodsDialog()
    {
      InitializeComponent();
    }

    private void Yes_Click(object sender, RoutedEventArgs args)
    {
      DialogResult = true;
      Close();
    }

    private void No_Click(object sender, RoutedEventArgs args)
    {
      DialogResult = false;
      Close();
    }
  }
}
