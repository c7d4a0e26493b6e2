/*
 * Shows a lump sum addition taken from its DataContext, and reports it expendable only when the
 * amount is zero.
 */
namespace Belvovan.IE.BrightPay.UI.Payroll.Payslips {
  using Settings;
  using System.Windows.Controls;

  public partial class LumpSumAdditionControl : UserControl, IExpendablePayslipItemControl {
    public Data.LumpSumAddition Addition {
      get {
        // A DataContext of any other type makes this cast throw.
        return (Data.LumpSumAddition)DataContext;
      }
    }

    public LumpSumAdditionControl() {
      InitializeComponent();
    }

    public bool IsExpendable() {
      return Addition.Amount == 0;
    }
  }
}
