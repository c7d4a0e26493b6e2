/*
 * Shows a directors' fees addition taken from its DataContext, and reports it expendable only when
 * the amount is zero.
 */
namespace Belvovan.IE.BrightPay.UI.Payroll.Payslips {
  using Settings;
  using System.Windows.Controls;

  public partial class DirectorsFeesAdditionControl : UserControl, IExpendablePayslipItemControl {
    public Data.DirectorsFeesAddition Addition {
      get {
        return (Data.DirectorsFeesAddition)DataContext;
      }
    }

    public DirectorsFeesAdditionControl() {
      InitializeComponent();
    }

    public bool IsExpendable() {
      // A null DataContext makes Addition null, so this throws.
      return Addition.Amount == 0;
    }
  }
}
